/*
 * Gathers a whole-game snapshot into one protobuf message: three plain int fields plus nested
 * message objects, some single and some in repeated lists, each bound to a fixed tag from 1 to 23.
 * The int members and the single nested members are all marked required, while every list member
 * is optional and repeated. Lists are created once with the object and exposed only through
 * getters, so serializers and callers fill them in place. Other message classes, such as
 * GCQuitGameAllow, are embedded whole as sub-messages rather than copied field by field.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetMessageCommon
{
  [Serializable, ProtoContract(Name = @"GCSyncAllGameInfo")]
  public class GCSyncAllGameInfo : IExtensible
  {
    private int _selfSeatIndex;
    /// <summary>
    /// Because it is readonly and initialized here, each list is never null; protobuf-net
    /// deserializes repeated fields by calling the getter and adding items, so reusing one instance
    /// for a second message appends to the items already there.
    /// </summary>
    private readonly List<GCSyncCardsInfo> _allCardsInfoList = new List<GCSyncCardsInfo>();
    /// <summary>
    /// Single sub-message fields start as null until they are assigned or deserialized.
    /// </summary>
    private GCRoundNumber _gcRoundNumber;
    private GCCurTargetPlayer _gcCurTargetPlayer;
    private GCCurPlayer _gcCurPlayer;
    private readonly List<GCPutCardTimes> _gcPutCardTimeList = new List<GCPutCardTimes>();
    private int _remainInDealer;
    private readonly List<GCHeadIconId> _gcHeadIconIdList = new List<GCHeadIconId>();
    private readonly List<GCNickName> _gcNickNameList = new List<GCNickName>();
    private readonly List<GCAttributeSync> _gcAttributeSyncList = new List<GCAttributeSync>();
    private GCAllowActionsForSelectCards _gcAllowActionsForSelectCards;
    private GCAllowSelectOpponentCaptures _gcAllowSelectOpponentCaptures;
    private readonly List<GCShowButton> _gcShowButtonList = new List<GCShowButton>();
    private GCAsk _lastGCAsk;
    private GCPromptBox _lastGCPromptBox;
    private readonly List<GCSyncCountdownTime> _gcSyncCountdownTimeList = new List<GCSyncCountdownTime>();
    private readonly List<GCTrustAi> _gcTrustAiList = new List<GCTrustAi>();
    private GCGameDealerComplete _gcGameDealerComplete;
    private GCQuitGameAllow _gcQuitGameAllow;
    private GCShowSelectCampPanel _lastGCShowSelectCampPanel;
    private GCNormalAttackStart _lastGCNormalAttackStart;
    private GCTotalBetting _gcTotalBetting;
    private int _gameConfigId;
    private IExtension extensionObject;

    /// <summary>
    /// TwosComplement encodes the int as a plain varint: small non-negative values take one byte,
    /// while any negative value, such as -1, takes ten bytes.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"selfSeatIndex", DataFormat = DataFormat.TwosComplement)]
    public int selfSeatIndex
    {
      get { return _selfSeatIndex; }
      set { _selfSeatIndex = value; }
    }
    /// <summary>
    /// An empty list adds no bytes; each element is written as its own length-delimited entry under
    /// tag 2.
    /// </summary>
    [ProtoMember(2, Name = @"allCardsInfoList", DataFormat = DataFormat.Default)]
    public List<GCSyncCardsInfo> allCardsInfoList
    {
      get { return _allCardsInfoList; }
    }

    /// <summary>
    /// Tag numbers, not property names, identify members on the wire, so renumbering any of these
    /// breaks compatibility with peers that use the same contract.
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name = @"gcRoundNumber", DataFormat = DataFormat.Default)]
    public GCRoundNumber gcRoundNumber
    {
      get { return _gcRoundNumber; }
      set { _gcRoundNumber = value; }
    }
    [ProtoMember(4, IsRequired = true, Name = @"gcCurTargetPlayer", DataFormat = DataFormat.Default)]
    public GCCurTargetPlayer gcCurTargetPlayer
    {
      get { return _gcCurTargetPlayer; }
      set { _gcCurTargetPlayer = value; }
    }
    [ProtoMember(5, IsRequired = true, Name = @"gcCurPlayer", DataFormat = DataFormat.Default)]
    public GCCurPlayer gcCurPlayer
    {
      get { return _gcCurPlayer; }
      set { _gcCurPlayer = value; }
    }
    [ProtoMember(6, Name = @"gcPutCardTimeList", DataFormat = DataFormat.Default)]
    public List<GCPutCardTimes> gcPutCardTimeList
    {
      get { return _gcPutCardTimeList; }
    }

    /// <summary>
    /// Like selfSeatIndex, this is stored as a twos-complement varint and is always written because
    /// it is required, even when it is zero.
    /// </summary>
    [ProtoMember(7, IsRequired = true, Name = @"remainInDealer", DataFormat = DataFormat.TwosComplement)]
    public int remainInDealer
    {
      get { return _remainInDealer; }
      set { _remainInDealer = value; }
    }
    [ProtoMember(8, Name = @"gcHeadIconIdList", DataFormat = DataFormat.Default)]
    public List<GCHeadIconId> gcHeadIconIdList
    {
      get { return _gcHeadIconIdList; }
    }

    [ProtoMember(9, Name = @"gcNickNameList", DataFormat = DataFormat.Default)]
    public List<GCNickName> gcNickNameList
    {
      get { return _gcNickNameList; }
    }

    [ProtoMember(10, Name = @"gcAttributeSyncList", DataFormat = DataFormat.Default)]
    public List<GCAttributeSync> gcAttributeSyncList
    {
      get { return _gcAttributeSyncList; }
    }

    [ProtoMember(11, IsRequired = true, Name = @"gcAllowActionsForSelectCards", DataFormat = DataFormat.Default)]
    public GCAllowActionsForSelectCards gcAllowActionsForSelectCards
    {
      get { return _gcAllowActionsForSelectCards; }
      set { _gcAllowActionsForSelectCards = value; }
    }
    [ProtoMember(12, IsRequired = true, Name = @"gcAllowSelectOpponentCaptures", DataFormat = DataFormat.Default)]
    public GCAllowSelectOpponentCaptures gcAllowSelectOpponentCaptures
    {
      get { return _gcAllowSelectOpponentCaptures; }
      set { _gcAllowSelectOpponentCaptures = value; }
    }
    [ProtoMember(13, Name = @"gcShowButtonList", DataFormat = DataFormat.Default)]
    public List<GCShowButton> gcShowButtonList
    {
      get { return _gcShowButtonList; }
    }

    /// <summary>
    /// Holds one GCAsk sub-message rather than a list, so only a single value travels in the
    /// snapshot.
    /// </summary>
    [ProtoMember(14, IsRequired = true, Name = @"lastGCAsk", DataFormat = DataFormat.Default)]
    public GCAsk lastGCAsk
    {
      get { return _lastGCAsk; }
      set { _lastGCAsk = value; }
    }
    [ProtoMember(15, IsRequired = true, Name = @"lastGCPromptBox", DataFormat = DataFormat.Default)]
    public GCPromptBox lastGCPromptBox
    {
      get { return _lastGCPromptBox; }
      set { _lastGCPromptBox = value; }
    }
    [ProtoMember(16, Name = @"gcSyncCountdownTimeList", DataFormat = DataFormat.Default)]
    public List<GCSyncCountdownTime> gcSyncCountdownTimeList
    {
      get { return _gcSyncCountdownTimeList; }
    }

    [ProtoMember(17, Name = @"gcTrustAiList", DataFormat = DataFormat.Default)]
    public List<GCTrustAi> gcTrustAiList
    {
      get { return _gcTrustAiList; }
    }

    [ProtoMember(18, IsRequired = true, Name = @"gcGameDealerComplete", DataFormat = DataFormat.Default)]
    public GCGameDealerComplete gcGameDealerComplete
    {
      get { return _gcGameDealerComplete; }
      set { _gcGameDealerComplete = value; }
    }
    /// <summary>
    /// Embeds the GCQuitGameAllow message from this namespace as a nested, length-delimited
    /// sub-message under tag 19.
    /// </summary>
    [ProtoMember(19, IsRequired = true, Name = @"gcQuitGameAllow", DataFormat = DataFormat.Default)]
    public GCQuitGameAllow gcQuitGameAllow
    {
      get { return _gcQuitGameAllow; }
      set { _gcQuitGameAllow = value; }
    }
    [ProtoMember(20, IsRequired = true, Name = @"lastGCShowSelectCampPanel", DataFormat = DataFormat.Default)]
    public GCShowSelectCampPanel lastGCShowSelectCampPanel
    {
      get { return _lastGCShowSelectCampPanel; }
      set { _lastGCShowSelectCampPanel = value; }
    }
    [ProtoMember(21, IsRequired = true, Name = @"lastGCNormalAttackStart", DataFormat = DataFormat.Default)]
    public GCNormalAttackStart lastGCNormalAttackStart
    {
      get { return _lastGCNormalAttackStart; }
      set { _lastGCNormalAttackStart = value; }
    }
    [ProtoMember(22, IsRequired = true, Name = @"gcTotalBetting", DataFormat = DataFormat.Default)]
    public GCTotalBetting gcTotalBetting
    {
      get { return _gcTotalBetting; }
      set { _gcTotalBetting = value; }
    }
    /// <summary>
    /// This is the highest tag in use; a member added under a new tag is skipped by older readers
    /// and kept in their extension object.
    /// </summary>
    [ProtoMember(23, IsRequired = true, Name = @"gameConfigId", DataFormat = DataFormat.TwosComplement)]
    public int gameConfigId
    {
      get { return _gameConfigId; }
      set { _gameConfigId = value; }
    }
    /// <summary>
    /// protobuf-net stores fields with unrecognized tags in extensionObject and creates it only
    /// when createIfMissing is true, so those fields survive a deserialize-then-serialize round
    /// trip.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
