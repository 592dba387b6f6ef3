using NetMessageCommon;
using Framework.Logger;

namespace GameLogic
{
    /// <summary>
    /// Limits are measured in ASCII units; each non-ASCII letter counts as two.
    /// </summary>
    class InputStringLimitLen
    {
        public static readonly int UserName = 50; // 玩家的登录账户名
        public static readonly int Email = 50; // 玩家的邮箱账户
        public static readonly int NickName = 8;  // 玩家的昵称
        public static readonly int Password = 50; // 玩家的密码
        public static readonly int UserId = 11; // 玩家的 userId
        public static readonly int ChatRecordText = 200; // 就一行 200字
        public static readonly int Address = 200; // 收货地址
        public static readonly int PostCode = 10; // 邮编
        public static readonly int FullName = 50; // 收件人姓名
        public static readonly int CellPhone = 11; // 收件人联系手机号
    }



    class InputStringValidation
    {
        /// <summary>
        /// Verify the string with limit length . the string's ascii letter length is double to OtherLetter,
        /// </summary>
        /// <param name="inputString">input player letter, input by user</param>
        /// <param name="limitLenInAscii">the english/digist letter inputed,this is as AsciiString</param>
        /// <returns>returns false if overforwarldlimit</returns>
        public static bool ValidateLenByLimitLenInAsciiLetter(string inputString, int limitLenInAscii)
        {
            int otherLetterCnt = StringUtil.GetOtherLetterCount(inputString);
            int asciiLetterCnt = StringUtil.GetAsciiLetterCount(inputString);

            if (((otherLetterCnt * 2) + asciiLetterCnt) > limitLenInAscii)
            {
                // The string was overforwardlimit
                return false;
            }
            return true;
        }

        /// <summary>
        /// 判断字符串是否是长度超过限制
        /// </summary>
        /// <param name="inputString"></param>
        /// <param name="limitLenInAscii"></param>
        /// <returns></returns>
        public static bool IsLenOverLimitLenInAsciiLetter(string inputString, int limitLenInAscii)
        {
            int otherLetterCnt = StringUtil.GetOtherLetterCount(inputString);
            int asciiLetterCnt = StringUtil.GetAsciiLetterCount(inputString);

            if (((otherLetterCnt * 2) + asciiLetterCnt) > limitLenInAscii)
            {
                // The string was overforwardlimit
                return true;
            }
            return false;
        }

        /// <summary>
        /// A new Regex is built on each call. The match is not anchored, so anchors must be put in
        /// the pattern itself.
        /// </summary>
        public static bool ValidateContentByRegex(string regexString, string inputString)
        {
            System.Text.RegularExpressions.Regex regexUtil = new System.Text.RegularExpressions.Regex(regexString);
            return regexUtil.IsMatch(inputString);
        }
    }
}
