using NetMessageCommon;
using Ghost.Utility;

namespace GameLogic
{
    public class GameConstant
    {
        /// <summary>
        /// Times here are in seconds.
        /// </summary>
        public const double OTHER_PLAYER_OPERATION_TIME = 15D;

        public const double GIVE_TIME_TO_FINISH_OP = 15D;

        /// <summary>
        /// Each timeout takes 5 seconds off a player's operation time, starting from 15.
        /// </summary>
        public const double MINUS_TIME_PER_TIMEOUT_HAPPEN = 5D;

        public const int MIN_ATK = 0;

        public const int MAX_ATK = 9;

        public const int MIN_STRATEGY_COST = 0;

        public const int MAX_STRATEGY_COST = 9;

        /// <summary>
        /// Small offset added when converting float results to int, so values like 2.9999999 don't
        /// truncate one too low.
        /// </summary>
        public readonly static double FLOAT_TO_INT_CORRECTION = 0.00000010000000116860974D; // float 在运算过程中 存在着 精度丢失

        public readonly static int MAX_CARD_COUNT_IN_HAND = 5;

        /// <summary>
        /// The _TEMP limits are one above the normal ones, allowing one extra card for a moment
        /// before the count is brought back down.
        /// </summary>
        public readonly static int MAX_CARD_COUNT_IN_HAND_TEMP = 6;

        public readonly static int MAX_CARD_COUNT_IN_CAPTURE = 2;

        public readonly static int MAX_CARD_COUNT_IN_CAPTURE_TEMP = 3;

        public readonly static int PLAYER_COUNT = 3;

        public readonly static int CARD_TOTAL_COUNT = 52;

        /// <summary>
        /// 玩家能量限制
        /// </summary>
        public readonly static int MAX_PLAY_ENERGY_LIMIT = 5;

        /// <summary>
        /// 一边战场 攻击方 最大卡牌容量
        /// </summary>
        public readonly static int MAX_CARD_COUNT_IN_BattleFieldAttacker = 2;

        /// <summary>
        /// 一边战场 守卡方 最大卡牌容量
        /// </summary>
        public readonly static int MAX_CARD_COUNT_IN_BattleFieldOpponent = 2;

        /// <summary>
        /// 一次最多出策略卡的数量
        /// </summary>
        public readonly static int MAX_CARD_COUNT_IN_BattleFieldStrategy = 1;

        /// <summary>
        /// 被募兵等待方的一次募兵 最大卡牌容量
        /// </summary>
        public readonly static int MAX_CARD_COUNT_IN_WaitRecruit = 2;

        /// <summary>
        /// 募兵消耗的人气
        /// </summary>
        public readonly static int RECRUIT_COST = 2;

        /// <summary>
        /// 一个回合最长包括 抽牌 交牌到收牌的 时间
        /// </summary>
        public readonly static int MAX_ONE_TURN_TIME = 55;

        /// <summary>
        /// 服务器进入 倒计时界面 需要消耗的时间 需要加上 服务器到客户端的 网络传输时间 和 客户端的 场景转换时间
        /// </summary>
        public readonly static int ENTER_COUNT_DOWN_COST_TIME = 30;

        /// <summary>
        /// 正式客户端 进入 牌局 最少 显示 tips 条目数量(不足部分以英文补足, 这样保证给客户端一定的缓冲时间) 
        /// </summary>
        public readonly static int LOADING_TIPS_COUNT = 5;

        /// <summary>
        /// 进入包场最低需要 金币的基础参数
        /// </summary>
        public readonly static int GAME_ROOM_ENTRY_BASE_GOLD = 200;

        /// <summary>
        /// 进入包场最低需要 积分的基础参数
        /// </summary>
        public readonly static int GAME_ROOM_ENTRY_BASE_CONVERSION_SCORE = 200;

        /// <summary>
        /// 游戏开始一定时间 未开始打牌时 需要请出限制时间
        /// </summary>
        public readonly static double GAME_INIT_SIT_LIMIT_TIME = 10;

        /// <summary>
        /// 玩家是否接收到了发牌信息 限制时间(时间外未准备好 或 异常离线 需要请出比赛)
        /// </summary>
        public readonly static double GAME_INIT_GAME_CLIENT_READY_LIMIT_TIME = 5;

        /// <summary>
        /// 游戏1全场最大时间限制
        /// </summary>
        public readonly static double GAME_PLAY_LIMIT_TIME = 1800;

        /// <summary>
        /// How long, in seconds, a game waits when every player is offline.
        /// </summary>
        public readonly static double GAME_ALL_PLAYER_OFFLINE_WAIT_TIME = 60;

        /// <summary>
        /// 金券完成牌局时不同奖励的规定 每天每人最高领取的值
        /// </summary>
        public readonly static int GOLD_VOCHER_PER_DAY_LIMIT = 1000;

        /// <summary>
        /// 金券完成牌局时不同奖励的规定 完成牌局时每次领取多少
        /// </summary>
        public readonly static int GOLD_VOCHER_REWARD_PERWIN = 100;

        /// <summary>
        /// 玩家攻击 需要 满足对手已收牌数 最小值 (玩家收取牌型 FSM.NotifyAttackResultState 的时候 需要满足这个条件)
        /// </summary>
        public readonly static int MIN_COUNT_CAN_BE_ATTACKED = 3;

        /// <summary>
        /// 请了 令一个玩家 托管 后 根据 已经收牌数量 判断 是否 牌局结束
        /// </summary>
        public readonly static int TURN_2_NEXT_PLAYER_COUNT_THEN_ALL_PLAYER_TRUST_AI_ON = 31;

        /// <summary>
        /// GitInfo 生成信息文件的名字
        /// </summary>
        public readonly static string GIT_INFO_FILE_NAME = "git.txt";
    }
}
