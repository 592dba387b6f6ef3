/*
 * Event ids (EventID). A received net message is dispatched under its MessageType number and a local
 * event under its LocalMessageType number, so a name for either takes that number; the names
 * that several tables give one event share it. An event of its own gets a number from 34001 up,
 * which no message, local message or animation event uses.
 */
public static class EventID
{
    /// <summary>
    /// Subscribing to this id means hearing every LoadSaleChannelConfigCompleted local event,
    /// because dispatch goes by the number alone.
    /// </summary>
    public const int CURRENT_SALE_CHANNEL_READY = (int)LocalMessageType.LoadSaleChannelConfigCompleted;
    /// <summary>
    /// The four guide ids come in start and end pairs: a listener hears the GuideDialogStart,
    /// GuideDialogEnd, GuideHintStart and GuideHintEnd events under these names.
    /// </summary>
    public const int ClientApplicationGuideDialogPanelViewModuleBuildDialogYunying = (int)LocalMessageType.GuideDialogStart;
    public const int ClientApplicationGuideDialogPanelViewModuleEndDialogYunying = (int)LocalMessageType.GuideDialogEnd;
    public const int ClientApplicationGuideHintPanelViewModuleBuildHintYunying = (int)LocalMessageType.GuideHintStart;
    public const int ClientApplicationGuideHintPanelViewModuleRemoveHintYunying = (int)LocalMessageType.GuideHintEnd;
    /// <summary>
    /// The ids from 34003 up in this table are its own events. 34001 and 34002 are held by
    /// Define.GameEvent and EventConstant, so any new id needs a number that no other table holds.
    /// </summary>
    public const int EVT_FOOD_CHANGE = 34003;
    public const int EVT_GOLD_COIN_CHANGE = 34004;
    /// <summary>
    /// Shares the WC_VISITOR_BIND number with GameLogicEventType_WCVisitorBind, so a handler under
    /// either name gets the same messages.
    /// </summary>
    public const int EVT_VISITOR_BIND = (int)NetMessageCommon.MessageType.WC_VISITOR_BIND;
    public const int EventBackRecommendCount = (int)LocalMessageType.RecommendUpdate;
    public const int EventHideHintCard = 34005;
    public const int EventOnDropHandleCard = 34006;
    public const int EventShowUntrustButton = 34007;
    public const int GuessRewardsMessageEvent = 34008;
    public const int HTTP_FILE_LOADER_SERVER_LIST_READY = (int)LocalMessageType.HttpFileLoadCompleted;
    public const int MAIL_CHANGE = (int)NetMessageCommon.MessageType.WC_SYNC_MAIL_INFO;
    /// <summary>
    /// WC_SYNC_ACCOUNT is also the number of Define.GameEvent.OnServerSendSelfAccountInfo and
    /// EventTypeId.DATA_EVENT_ACCOUNT_DATA_CHANGE, so one account sync reaches the subscribers of
    /// all three.
    /// </summary>
    public const int ON_ACCOUNT_UPDATE = (int)NetMessageCommon.MessageType.WC_SYNC_ACCOUNT;
    public const int ON_CHAT_RECORD_SEND = (int)NetMessageCommon.MessageType.PC_UPDATE_CHAT_RECORD;
    public const int ON_GAME_DATA_UPDATE = 34009;
    public const int ON_HALL_BUTTON_INVISIBLE = 34010;
    public const int ON_HALL_PANEL_LOGIN_STATUS_CHANGE = 34011;
    public const int ON_HALL_PANEL_SHOW = 34012;
    public const int ON_HALL_TOP_INVISIBLE = 34013;
    public const int OPEN_LOADING_MODULE = (int)LocalMessageType.ShowLoadingPanel;
    public const int OnOpenOtherAccountInfoViewModuleRequest = (int)LocalMessageType.ShowOtherAccountInfo;
    /// <summary>
    /// PC_LOGIN and ResponseForLogin are the same number, so both names hear the same login reply.
    /// </summary>
    public const int PC_LOGIN = (int)NetMessageCommon.MessageType.PC_LOGIN;
    public const int ResponseForAccountInfos = (int)NetMessageCommon.MessageType.WC_ACCOUNT_INFOS;
    /// <summary>
    /// Same number as SERVER_COMMON_LOGIN_READY: both are heard on ClientInitCompleted.
    /// </summary>
    public const int ResponseForAllClientInited = (int)LocalMessageType.ClientInitCompleted;
    public const int ResponseForLogin = (int)NetMessageCommon.MessageType.PC_LOGIN;
    public const int ResponseForRegist = (int)NetMessageCommon.MessageType.PC_REGISTER;
    public const int SERVER_COMMON_LOGIN_READY = (int)LocalMessageType.ClientInitCompleted;
    public const int SHOP_SCENE_CHARGE_USERID_PLAY = 34014;
    public const int SYSTEMNOTIFICATION_REFRESH = 34015;
    public const int TORRETOR_HIDE_TMP_THINGS = (int)LocalMessageType.TorreTorCancelLogin;
    public const int TORRETOR_RESET_ALL = (int)LocalMessageType.TorreTorCancelLogoutAck;
    public const int TORRETOR_RE_LOGIN = (int)LocalMessageType.TorreTorCancelLogoutReq;
    /// <summary>
    /// Shares TorreTorPay with EventDefineExtend.SHOW_PROTOCOL.
    /// </summary>
    public const int TORRETOR_SHOP_ORDER_READY = (int)LocalMessageType.TorreTorPay;
    public const int WC_CANCEL_MATCH_GAME = (int)NetMessageCommon.MessageType.WC_CANCEL_MATCH_GAME;
    /// <summary>
    /// Heard when a WC_CUR_POSITION message arrives.
    /// </summary>
    public const int WC_JOIN_GAME_SUCCESS = (int)NetMessageCommon.MessageType.WC_CUR_POSITION;
    public const int WC_MATCH_GAME_INFO = (int)NetMessageCommon.MessageType.WC_MATCH_GAME_INFO;
}
