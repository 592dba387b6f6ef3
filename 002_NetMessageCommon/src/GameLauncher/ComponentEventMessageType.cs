/// <summary>
/// Events that components outside the game library post through GameLauncher to GameApp, which
/// dispatches them under their own number, above the animation events.
/// </summary>
public enum ComponentEventMessageType : int
{
    GuideEvent = 33101,
}
