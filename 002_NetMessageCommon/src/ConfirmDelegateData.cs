    /// <summary>
    /// Plain data holder with a single public field and no behavior.
    /// </summary>
    public class  ConfirmDelegateData
    {
        /// <summary>
        /// Starts as the enum's zero value until a caller assigns it.
        /// </summary>
        public NetMessageCommon.AskMessegeType MsgType;

    }
