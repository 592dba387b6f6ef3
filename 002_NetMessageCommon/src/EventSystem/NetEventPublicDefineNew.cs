/*
 * Event ids (NetEventPublicDefineNew). A received net message is dispatched under its MessageType number and a local
 * event under its LocalMessageType number, so a name for either takes that number; the names
 * that several tables give one event share it. An event of its own gets a number from 34001 up,
 * which no message, local message or animation event uses.
 */
public static class NetEventPublicDefineNew
{
    public const int PC_LOGIN = (int)NetMessageCommon.MessageType.PC_LOGIN;
    public const int WC_ARENA_INFO = (int)NetMessageCommon.MessageType.WC_ARENA_INFO;
    public const int WC_BUY_ITEM = (int)NetMessageCommon.MessageType.WC_BUY_ITEM;
    public const int WC_GAME_END = (int)NetMessageCommon.MessageType.WC_GAME_END;
    public const int WC_IAP = (int)NetMessageCommon.MessageType.WC_IAP_RESPONSE;
    public const int WC_SHOP_ITEMS = (int)NetMessageCommon.MessageType.WC_SHOP_ITEMS;
}
