/// <summary>
/// Steps of a load-test player, each with an explicit value from 0 to 42 with no gaps or repeats,
/// so reordering lines leaves the values unchanged. Init, End and Unassigned take 0 to 2. The
/// account steps follow, from Register 3 through LoginSucceed 5 and LoginFailed 6, then the room
/// and table steps from RoomList 7 to GameStart 15. The twenty quick-chat steps run from 16 to 35,
/// where InGameQuickChatN equals N + 15; for example, chat 12 is 27. EndGame is 36, and the
/// attribute, ranking, chat-group, chat-record and shop requests fill 37 to 42.
/// </summary>
public enum LoadTestStep
{
    /// <summary>
    /// 初始化
    /// </summary>
    Init = 0,
    /// <summary>
    /// 压力测试角色所有行为已经停止或失败
    /// </summary>
    End = 1,
    /// <summary>
    /// 未分配
    /// </summary>
    Unassigned = 2,
    /// <summary>
    /// 注册玩家
    /// </summary>
    Register = 3,
    /// <summary>
    /// 玩家登录
    /// </summary>
    Login = 4,
    /// <summary>
    /// 登录成功
    /// </summary>
    LoginSucceed = 5,
    /// <summary>
    /// 登录失败
    /// </summary>
    LoginFailed = 6,
    /// <summary>
    /// 获取初级场房间列表
    /// </summary>
    RoomList = 7,
    /// <summary>
    /// 获取玩家当前所在位置
    /// </summary>
    CurPosition = 8,
    /// <summary>
    /// 快速匹配游戏
    /// </summary>
    MatchGame = 9,
    /// <summary>
    /// 进入房间
    /// </summary>
    EnterRoom = 10,
    /// <summary>
    /// 选择桌座
    /// </summary>
    SelectTable = 11,
    /// <summary>
    /// 坐下
    /// </summary>
    SitDown = 12,
    /// <summary>
    /// 准备游戏
    /// </summary>
    PrepareGame = 13,
    /// <summary>
    /// 发牌
    /// </summary>
    DealerCard = 14,
    /// <summary>
    /// 游戏开始
    /// </summary>
    GameStart = 15,
    /// <summary>
    /// 房间内快捷聊天: 你好 
    /// </summary>
    InGameQuickChat1 = 16,
    /// <summary>
    /// 房间内快捷聊天: 不要吵了要不然大家都没得玩 
    /// </summary>
    InGameQuickChat2 = 17,
    /// <summary>
    /// 房间内快捷聊天: 打慢点行吗我新手 
    /// </summary>
    InGameQuickChat3 = 18,
    /// <summary>
    /// 房间内快捷聊天: 谁是我儿子 
    /// </summary>
    InGameQuickChat4 = 19,
    /// <summary>
    /// 房间内快捷聊天: 来把大的 
    /// </summary>
    InGameQuickChat5 = 20,
    /// <summary>
    /// 房间内快捷聊天: 这牌也太烂了吧? 
    /// </summary>
    InGameQuickChat6 = 21,
    /// <summary>
    /// 房间内快捷聊天: 炉火纯青 
    /// </summary>
    InGameQuickChat7 = 22,
    /// <summary>
    /// 房间内快捷聊天: 你的牌打的吓死人 
    /// </summary>
    InGameQuickChat8 = 23,
    /// <summary>
    /// 房间内快捷聊天: 牌来啦 
    /// </summary>
    InGameQuickChat9 = 24,
    /// <summary>
    /// 房间内快捷聊天: 与你何干 
    /// </summary>
    InGameQuickChat10 = 25,
    /// <summary>
    /// 房间内快捷聊天: 这把算你赢 
    /// </summary>
    InGameQuickChat11 = 26,
    /// <summary>
    /// 房间内快捷聊天: 连珠炮 
    /// </summary>
    InGameQuickChat12 = 27,
    /// <summary>
    /// 房间内快捷聊天: 自摸还只是小的,总点撸串 
    /// </summary>
    InGameQuickChat13 = 28,
    /// <summary>
    /// 房间内快捷聊天: 要胡就胡大的 
    /// </summary>
    InGameQuickChat14 = 29,
    /// <summary>
    /// 房间内快捷聊天: [表情] 
    /// </summary>
    InGameQuickChat15 = 30,
    /// <summary>
    /// 房间内快捷聊天: [表情] 
    /// </summary>
    InGameQuickChat16 = 31,
    /// <summary>
    /// 房间内快捷聊天: [表情] 
    /// </summary>
    InGameQuickChat17 = 32,
    /// <summary>
    /// 房间内快捷聊天: [表情] 
    /// </summary>
    InGameQuickChat18 = 33,
    /// <summary>
    /// 房间内快捷聊天: [表情] 
    /// </summary>
    InGameQuickChat19 = 34,
    /// <summary>
    /// 房间内快捷聊天: [表情] 
    /// </summary>
    InGameQuickChat20 = 35,
    /// <summary>
    /// 结束游戏
    /// </summary>
    EndGame = 36,
    /// <summary>
    /// 修改属性
    /// </summary>
    ChangeAttributes = 37,
    /// <summary>
    /// 请求排名信息
    /// </summary>
    RequestRankingInfos = 38,
    /// <summary>
    /// 请求聊天群
    /// </summary>
    GetChatGroup = 39,
    /// <summary>
    /// 获取后向聊天记录
    /// </summary>
    GetBackwardChatRecordHistory = 40,
    /// <summary>
    /// 发聊天记录给好友
    /// </summary>
    SendChatRecord = 41,
    /// <summary>
    /// 请求商城物品列表
    /// </summary>
    RequestShopItems = 42,
}
