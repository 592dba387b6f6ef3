/*
 * Lists the client's local event codes for view stack changes, card panels, turn flow, tutorial
 * guide overlays, socket state, attack and skill animation steps, file loading, chat and
 * relationships, startup, scheme calls, SDK callbacks and ping results. Every member after
 * MIN_VALUE is numbered implicitly, one more than the member before it. The named codes therefore
 * run from 32768 up to 32836, with PassiveSkillAttackTargetEnd last. HttpFileLoadCompleted and
 * LocalFileLoadCompleted share the same summary text but are different codes, 32812 and 32813.
 * The enum sits in the global namespace, beside the EventSystem class that dispatches its codes.
 */
    /// <summary>
    /// Members are numbered by their position after MIN_VALUE. ViewModuleOpendStackChanged is 32767
    /// + 1 = 32768, OpenCardDetailPanelByTemplateId is 32774, and Explanation, the 64th member, is
    /// 32831. No member except MIN_VALUE has an explicit value, so adding, removing or reordering a
    /// member renumbers every member after it. Code that holds a code as a raw int would then see a
    /// different event. Blank lines and the grouping of members change no values. The named codes
    /// stay at or above 32768 only as long as no explicit value below that is assigned.
    /// </summary>
    public enum LocalMessageType : int
    {
        //低于32768的事件会自动注销

        MIN_VALUE = 32767,//若不用事件值都从MIN_VALUE开始计算
        /// <summary>
        /// 视图模块 打开堆栈 个数发生变化,会监听这个事件,输参为 _eventFrom=EventFrom.View;
        /// 通过查询ViewManager.ModuleOpendStack.Count是否为0来判定当前是否有模块覆盖
        /// </summary>
        ViewModuleOpendStackChanged,

        /// <summary>
        /// 通知UI框页面更新
        /// </summary>
        TestPanelButtonClick,
        /// <summary>
        /// 简单提示信息
        /// </summary>
        Prompt,
        /// <summary>
        /// 打开面板提示，例如卡片预览面板
        /// </summary>
        OpenTips,
        /// <summary>
        /// 打开卡片详情面板
        /// </summary>
        OpenCardDetailPanel,
        /// <summary>
        /// 关闭卡片详情面板
        /// </summary>
        CloseCardDetailPanel,
        /// <summary>
        /// Has no summary of its own; its value is 32774, and StartTurn after it is 32775, so
        /// moving this line shifts every turn, guide and later code by one.
        /// </summary>
        OpenCardDetailPanelByTemplateId,
        /// <summary>
        /// 开始轮到自己的回合。马上可以打出一张牌了。
        /// </summary>
        StartTurn,
        /// <summary>
        /// 轮到自己的回合结束了。不能出牌了。
        /// </summary>
        EndTurn,
        /// <summary>
        /// 检测倒计时
        /// </summary>
        CheckCountdownTimer,
        /// <summary>
        /// 选择卡片
        /// </summary>
        SelectCard,
        /// <summary>
        /// 选择被吃牌卡片
        /// </summary>
        SelectCaptureCard,
        /// <summary>
        /// 改变玩家托管状态
        /// </summary>
        ChangeTrustState,
        /// <summary>
        /// 充值窗口
        /// </summary>
        OpenChargeWindow,
        /// <summary>
        /// 显示打出牌按钮
        /// </summary>
        ShowEndTurnButton,
        /// <summary>
        /// 显示取消出牌按钮
        /// </summary>
        ShowCancelButton,
        /// <summary>
        /// 移动卡牌动画播放完毕
        /// </summary>
        MoveCardAnimationCompleted,
        /// <summary>
        /// 牌局战略卡牌面罩
        /// </summary>
        StrategyCardMask,



        /// <summary>
        /// 引导图片开启，该消息发送后就会显示图片
        /// </summary>
        GuideTalkStart,
        /// <summary>
        /// 引导图片关闭，该消息发送后就会隐藏图片
        /// </summary>
        GuideTalkEnd,
        /// <summary>
        /// 引导遮罩开启，该消息发送后不会显示遮罩，需要其他引导手段来让遮罩显示
        /// </summary>
        GuideMaskStart,
        /// <summary>
        /// 引导遮罩关闭，该消息发送后所有的遮罩和挖空区域都会隐藏
        /// </summary>
        GuideMaskEnd,
        /// <summary>
        /// 引导提示框开启，该消息发送后不会显示提示框，需要其他引导手段给提示框赋值
        /// </summary>
        GuideHintStart,
        /// <summary>
        /// 引导提示框关闭，该消息发送后所有的提示框会隐藏
        /// </summary>
        GuideHintEnd,
        /// <summary>
        /// 引导文本框开启，该消息发送后不会显示文本框，需要其他引导手段给文本框赋值
        /// </summary>
        GuideDialogStart,
        /// <summary>
        /// 引导文本框关闭 ，该消息发送后所有的文本框会隐藏
        /// </summary>
        GuideDialogEnd,
        /// <summary>
        /// 引导屏蔽随机点击事件，通过注册GuideExcepteEvent后，可以实现单击事件
        /// </summary>
        GuidePreventRandomClick,



        /// <summary>
        /// 点击头像
        /// </summary>
        AvatarClick,
        /// <summary>
        /// 高亮选中卡片
        /// </summary>
        HighlightSelectedCard,



        /// <summary>
        /// 关闭焦点面板
        /// </summary>
        CloseViews,


        /// <summary>
        /// 关闭连接
        /// </summary>
        SocketDisconnected,
        /// <summary>
        /// 连接成功
        /// </summary>
        SocketConnected,
        /// <summary>
        /// 停止重连
        /// </summary>
        StopReconnect,
        /// <summary>
        /// 显示通用loading面板
        /// </summary>
        ShowLoadingPanel,
        /// <summary>
        /// 游戏匹配面板
        /// </summary>
        ShowMatchGamePanel,
        /// <summary>
        /// 等待升级面板
        /// </summary>
        ShowPromotionPanel,

        /// <summary>
        /// 普通攻击开始
        /// </summary>
        PlayAnimationStepAttackFirst,

        /// <summary>
        /// 被动技能开始
        /// </summary>
        PlayAnimationStepPassiveSkillStart,

        /// <summary>
        /// 被动技能结束
        /// </summary>
        PlayAnimationStepEnd,

        /// <summary>
        /// 播放普通攻击效果
        /// </summary>
        AnimationPlayNormalAttackEffect,
        /// <summary>
        /// 播放主动技能效果
        /// </summary>
        AnimationPlayUseSkillEffect,
        /// <summary>
        /// 播放被动技能效果
        /// </summary>
        AnimationPlayUsePassiveSkillEffect,
        /// <summary>
        /// 普通攻击收到伤害
        /// </summary>
        AnimationPlayNormalAttacked,
        /// <summary>
        /// 被动技能收到伤害
        /// </summary>
        AnimationPlayPassiveSkillAttacked,
        /// <summary>
        /// 通知文件加载完成
        /// </summary>
        HttpFileLoadCompleted,
        /// <summary>
        /// 通知文件加载完成
        /// </summary>
        LocalFileLoadCompleted,
        /// <summary>
        /// 渠道配置文件加载完成
        /// </summary>
        LoadSaleChannelConfigCompleted,
        /// <summary>
        /// 更新关系推荐
        /// </summary>
        RecommendUpdate, 
        /// <summary>
        /// 聊天记录提示开关
        /// </summary>
        ChatRecordsTipsOnOff, 
        /// <summary>
        /// 刷新聊天面板
        /// </summary>
        RefreshChatGroupPanel, 
        /// <summary>
        /// 其他人账号信息
        /// </summary>
        ShowOtherAccountInfo, 
        /// <summary>
        /// 关系选择
        /// </summary>
        RelationShipSelected,
        /// <summary>
        /// 游戏模板数据从服务器请求同步完成
        /// </summary>
        GameTemplateDataSyncFromRemoteCompleted,
        /// <summary>
        /// 客户端启动完成
        /// </summary>
        ClientInitCompleted,
        /// <summary>
        /// 点击比赛面板的邀请按钮
        /// </summary>
        GameMatchInviteIdButtonClicked,
        /// <summary>
        /// 下载文件失败
        /// </summary>
        HttpFileLoaderFailed,

        /// <summary>
        /// 视图模块 打开
        /// </summary>
        ViewModuleOpened,
        /// <summary>
        /// 处理通过Schemecall过来的调用消息
        /// </summary>
        SchemeCall,
        /// <summary>
        /// 处理SDK的回调消息：购买回调
        /// </summary>
        TorreTorPay,
        /// <summary>
        /// 处理SDK的回调消息：取消登录
        /// </summary>
        TorreTorCancelLogin,
        /// <summary>
        /// 处理SDK的回调消息：取消注销请求
        /// </summary>
        TorreTorCancelLogoutReq,
        /// <summary>
        /// 处理SDK的回调消息：取消注销完成
        /// </summary>
        TorreTorCancelLogoutAck,
        /// <summary>
        /// Ping完成
        /// </summary>
        PingResult,
        //游戏提示
        Explanation,
        /// <summary>
        /// 点击卡牌，输参为卡牌的cardTransferId
        /// </summary>
        CardAvatarClick,
        /// <summary>
        /// 长按卡牌开始，输参为卡牌的cardTransferId
        /// </summary>
        CardAvatarLongClickStart,
        /// <summary>
        /// 长按卡牌结束，输参为卡牌的cardTransferId
        /// </summary>
        CardAvatarLongClickEnd,
        /// <summary>
        /// 普通攻击动画打到目标
        /// </summary>
        NormalAttackTargetEnd,
        /// <summary>
        /// 被动技能攻击动画打到目标
        /// </summary>
        PassiveSkillAttackTargetEnd,
    }
