/*
 * Runs in-game guides. Start finds a guide template by Id, works out which guide types it sets and
 * passes it to the registered handler for each type. It then blocks network message dispatch on
 * the socket client and reports an analytics event. End reports an elapsed-time event and calls
 * each handler's OnEnd. It then either starts the template's NextGuideId or, if there is none,
 * lifts the dispatch block. Because a chained guide is started from End, dispatch stays blocked
 * across the whole chain and resumes only after the last guide ends.
 */
using System;
using System.Collections.Generic;
using GameFrameWork;
using GameLogic;
using LocalModels;
using LocalModels.Bean;
using NetMessageCommon;

/// <summary>
/// 新手引导处理器管理器。
/// </summary>
public class GuideHandlerManager : RegisterAble<GuideType, IGuideHandler>
{

    /// <summary>
    /// 新手引导开始后，暂时将网络消息缓存，等新手引导结束后，再为同一个客户端，分发网络消息。
    /// </summary>
    private bool m_blockReciveDispatch;

    /// <summary>
    /// 当前的引导模板编号。当没有引导时，为-1。
    /// </summary>
    private int m_curGuideTemplateId = -1;

    /// <summary>
    /// Shared instance from Singleton; all the guide state below lives on it.
    /// </summary>
    public static GuideHandlerManager Instance
    {
        get { return Singleton<GuideHandlerManager>.getSingleton(); }
    }

	/// <summary>
	/// 注册所有引导行为实现的处理器,用于监听引导事件
	/// </summary>
    public void Init()
    {
        //  注册引导类型与处理器的对应
        register(GuideType.GuideTypeTalk, new TalkGuideHandler());
        register(GuideType.GuideTypeMask, new MaskGuideHandler());
        register(GuideType.GuideTypeHint, new HintGuideHandler());
        register(GuideType.GuideTypeDialog, new DialogGuideHandler());
    }

	/// <summary>
	/// True from Start until a guide with no following guide ends; it matches what was last passed
	/// to GameUtil.setSocketClientBlockReciveDispatch.
	/// </summary>
	public bool BlockReciveDispatch
    {
        get { return m_blockReciveDispatch; }
    }

    /// <summary>
    /// Set to -1 by End; during a chain, End briefly sets -1 before Start sets the next Id.
    /// </summary>
    public int CurGuideTemplateId
    {
        get { return m_curGuideTemplateId; }
    }
    
	/// <summary>
	/// 启动引导。
	/// </summary>
	/// <param name="guideTemplateId">引导模板编号。</param>
    public void Start(int guideTemplateId)
    {
        LogUtil.Info("Guide start. guideTemplateId = " + guideTemplateId);

        // Linear search over all guide templates for the one whose Id matches.
        Guide_Guide guideTemplate =
            LocalModelManager.Instance.GetGuide_GuideModelInstance().GetAllElements().Find(p => p.Id == guideTemplateId);

        //  通过引导类型取出对应的处理器.进入相应引导流程
        List<GuideType> listGuideTypes = CheckGuideType(guideTemplate);
        // Handlers run in the order CheckGuideType returns, which follows the numeric order of the
        // GuideType values.
        foreach (GuideType guideType in listGuideTypes)
        {
            IGuideHandler _guideHandler = getByKey(guideType);
            // A flagged type with no registered handler is logged and skipped, while the other
            // types still start; this is why Init must run first.
            if (_guideHandler == null)
            {
                LogUtil.Error("GuideType's Handle didn't find. guideTemplateId = " + guideTemplateId + " GuideType = " +
                              guideType);
                continue;
            }
            LogUtil.Info("guide start. guideTemplateId = " + guideTemplateId + " GuideType = " + guideType);
            _guideHandler.OnStart(guideTemplate);
        }

        // The block is set only after every handler's OnStart has run.
        m_blockReciveDispatch = true;
        m_curGuideTemplateId = guideTemplateId;

        //设置网络消息是否处理
        GameUtil.setSocketClientBlockReciveDispatch(true);

        //  mta点的数据上报.
        string[] keySet = new[] { "Id" };
        // The report carries one key-value pair, "Id" mapped to the template Id as text.
        string[] valueSet = new[] { guideTemplateId.ToString() };

        MtaServerReporter serverReport = new MtaServerReporter();
        serverReport.mtaReporterType = MtaReporterType.Event;
        serverReport.eventId = "GuideInGame";
        serverReport.paramsKv.AddRange(StringUtil.ConvertToStringStringKeyValueList(keySet, valueSet));
        FiveGameApp.getSingleton().MtaU3DReporter.ReportByServerMessage(serverReport);


    }
    
    /// <summary>
    /// 结束引导。
    /// </summary>
    /// <param name="guideTemplateId">引导模板编号。</param>
    public void End(int guideTemplateId)
    {
        Guide_Guide guideTemplate =
                    LocalModelManager.Instance.GetGuide_GuideModelInstance().GetAllElements().Find(p => p.Id == guideTemplateId);

        LogUtil.Info("Guide end. guideTemplateId = " + guideTemplateId);

        string[] keySet = new[] { "Id" };
        string[] valueSet = new[] { guideTemplateId.ToString()};

        MtaServerReporter serverReport = new MtaServerReporter();
        // Uses the same eventId, "GuideInGame", as the Event report sent by Start.
        serverReport.mtaReporterType = MtaReporterType.EventUseTime;
        serverReport.eventId = "GuideInGame";
        serverReport.paramsKv.AddRange(StringUtil.ConvertToStringStringKeyValueList(keySet, valueSet));
        FiveGameApp.getSingleton().MtaU3DReporter.ReportByServerMessage(serverReport);

        // The type list is worked out again from the template, so the same handlers that started
        // now receive OnEnd, as long as the template is unchanged.
        List<GuideType> listGuideTypes = CheckGuideType(guideTemplate);
        //  通过引导类型取出对应的处理器.进入相应引导流程
        foreach (GuideType guideType in listGuideTypes)
        {
            IGuideHandler _guideHandler = getByKey(guideType);
            if (_guideHandler == null)
            {
                LogUtil.Error("GuideType's Handle didn't find. guideTemplateId = " + guideTemplateId +
                              " GuideType = " + guideType);
                continue;
            }
            LogUtil.Info("guide end. guideTemplateId = " + guideTemplateId + " GuideType = " + guideType);
            _guideHandler.OnEnd(guideTemplate);
        }


        // Cleared before the next guide starts, so the Start call below sets it to the next Id.
        m_curGuideTemplateId = -1;

        // When there is a next guide, the dispatch block stays on and Start sets it again.
        if (guideTemplate.NextGuideId > 0)
        {
            //自动执行下一步引导
            Start(guideTemplate.NextGuideId);
        }
        else
        {
            m_blockReciveDispatch = false;

            //恢复网络消息分发
            GameUtil.setSocketClientBlockReciveDispatch(false);
        }
    }

    /// <summary>
    /// Treats guideTemplate.GuideType as a bit set: each GuideType value whose bits overlap it, and
    /// whose template fields pass validation, is added. For Talk | Mask, both are returned if both
    /// pass. A GuideType value of 0 never matches.
    /// </summary>
    private List<GuideType> CheckGuideType(Guide_Guide guideTemplate)
    {
        List<GuideType> list = new List<GuideType>();

        //  检测引导类型是否设置正确
        Array array = Enum.GetValues(typeof(GuideType));
        foreach (GuideType item in array)
        {
            if ((guideTemplate.GuideType & (int)item) != 0 && CheckGuideTemplateValidity(guideTemplate, item))
            {
                list.Add(item);
            }
        }

        return list;
    }

    private bool IsNeedAdjustGuideType(GuideType guideType)
    {
        return guideType == GuideType.GuideTypeMask || guideType == GuideType.GuideTypeHint;
    }

    /// <summary>
    /// Checks every rule for the type before returning, so a template that breaks two rules logs
    /// two errors.
    /// </summary>
    private bool CheckGuideTemplateValidity(Guide_Guide guideTemplate, GuideType guideType)
    {
        bool validity = true;
        switch (guideType)
        {
            case GuideType.GuideTypeTalk:
                if (string.IsNullOrEmpty(guideTemplate.TalkContext))
                {
                    LogUtil.Error("TalkContext must fill in. GuideTemplateId = " + guideTemplate.Id);
                    validity = false;
                }
                break;
            case GuideType.GuideTypeMask:
                // A mask guide needs a panel name or a card Id above 0.
                if (string.IsNullOrEmpty(guideTemplate.MaskUIPanelName)
                    && guideTemplate.MaskActionCardId <= 0)
                {
                    LogUtil.Error("MaskUIPanelName or MaskActionCardId must fill in. GuideTemplateId = " +
                                  guideTemplate.Id);
                    validity = false;
                }

                //  当使用卡牌时，指定了卡牌。就不需要指定节点。
                if (guideTemplate.MaskActionCardId > 0)
                {
                    // When a card Id is set, both the panel name and the node name must be empty;
                    // a card combined with either name is rejected.
                    if (!guideTemplate.MaskUIPanelName.Equals(string.Empty)
                        || !guideTemplate.MaskUINodeName.Equals(string.Empty))
                    {
                        LogUtil.Error("MaskType config in GuideTemplate is conflict. id = " + guideTemplate.Id +
                                      " recognize MaskType = " + GameObjectType.GameObjectTypeCard);
                        validity = false;
                    }
                }

                break;
            case GuideType.GuideTypeHint:
                // A hint guide needs at least one of its three lists to be non-empty.
                if (guideTemplate.HintActionCardIds.Length == 0
                    && guideTemplate.HintGameObjectInSceneNames.Length == 0
                    && guideTemplate.HintUINodeNames.Length == 0)
                {
                    LogUtil.Error(
                        "HintActionCardIds or HintGameObjectInSceneNames or HintUINodeNames must fill in. GuideTemplateId = " +
                        guideTemplate.Id);
                    validity = false;
                }
                break;
            case GuideType.GuideTypeDialog:
                if (string.IsNullOrEmpty(guideTemplate.DialogContentTitle))
                {
                    LogUtil.Error("DialogContentTitle must fill in. GuideTemplateId = " + guideTemplate.Id);
                    validity = false;
                }
                if (string.IsNullOrEmpty(guideTemplate.DialogContentDetail))
                {
                    LogUtil.Error("DialogContentDetail must fill in. GuideTemplateId = " + guideTemplate.Id);
                    validity = false;
                }
                break;
            // Any type without its own case is rejected, so a new GuideType needs a rule here
            // before it can run.
            default:
                validity = false;
                LogUtil.Error("GuideType didn't implement valid code. id = " + guideTemplate.Id + " GuideType = " +
                              guideType);
                break;
        }
        return validity;
    }
}
