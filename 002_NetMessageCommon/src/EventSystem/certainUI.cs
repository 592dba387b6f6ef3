/*
 * Event ids (certainUI.Event). A received net message is dispatched under its MessageType number and a local
 * event under its LocalMessageType number, so a name for either takes that number; the names
 * that several tables give one event share it. An event of its own gets a number from 34001 up,
 * which no message, local message or animation event uses.
 */
public static class certainUI
{
    public enum Event : int
    {
        BarShowTip = (int)LocalMessageType.OpenTips,
        PromptShowTip = (int)LocalMessageType.Prompt,
        ShowFiveValueBatch = (int)LocalMessageType.HighlightSelectedCard,
    }
}
