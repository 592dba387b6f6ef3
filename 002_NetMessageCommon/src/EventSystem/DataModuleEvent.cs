/*
 * Event ids that views send to the data modules. Each takes the LocalMessageType number of the
 * event its listener subscribes to.
 */
namespace GameLogic
{
    public enum DataModuleEvent : int
    {
        OPEN_OTHER_PLAYER = LocalMessageType.ShowOtherAccountInfo,
        SHOW_GAME_MATCH_INVITE = LocalMessageType.GameMatchInviteIdButtonClicked,
    }
}
