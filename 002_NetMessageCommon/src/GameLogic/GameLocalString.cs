/*
 * Looks up Simplified Chinese text by string id and formats it with string parameters. The
 * StringTF type carries an id plus its parameters, so text can be passed around before it is
 * formatted. The getStringTF overloads build that type, and getStringFromStringTF resolves it
 * through String.Format. GetString does both steps at once. The table model is fetched once and
 * cached in a static field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Framework.Logger;
using NetMessageCommon;
namespace GameLogic
{
    /// <summary>
    /// 游戏逻辑服的本地化资源存取 类
    /// </summary>
    class GameLocalString
    {
        /// <summary>
        /// Filled lazily on the first ChineseSimpleModel read and then reused for the life of the
        /// process.
        /// </summary>
        private static LocalModels.Model.LocalString_ChineseSimpleModel m_chineseSimpleModel = null;

        public static LocalModels.Model.LocalString_ChineseSimpleModel ChineseSimpleModel
        {
            get
            {
                if (m_chineseSimpleModel == null)
                {
                    m_chineseSimpleModel = LocalModels.LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance();
                }
                return m_chineseSimpleModel;
            }
        }

        /// <summary>
        /// A missing id is logged and its error message is returned as the text instead of
        /// throwing, so callers always get a string back.
        /// </summary>
        private static string get(string stringId)
        {
            LocalModels.Bean.LocalString_ChineseSimple result = ChineseSimpleModel.GetElementById(stringId);
            if (result != null)
            {
                return result.Value;
            }
            else
            {
                string info = "can not found local string with key: " + stringId;
                LogUtilServer.GameLogic.Error(info);
                return info;
            }
        }

        public static string getStringWithoutFormat(string stringId)
        {
            return GameLocalString.get(stringId);
        }

        public static string getStringFromStringTF(StringTF stringTF)
        {
            // The looked-up text is the format string, so a template "{0}/{1}" with params "3","5"
            // gives "3/5". A template with more placeholders than params throws FormatException.
            return String.Format(GameLocalString.get(stringTF.stringId), stringTF.formatParams.ToArray());
        }

        public static StringTF getStringTF(string stringId, List<string> paramList)
        {
            StringTF result = new StringTF();
            result.stringId = stringId;
            foreach (var param in paramList)
            {
                result.formatParams.Add(param);
            }
            return result;
        }

        public static StringTF getStringTF(string stringId, params string[] param)
        {
            List<string> paramList = new List<string>(param);
            return GameLocalString.getStringTF(stringId, paramList);
        }

        /// <summary>
        /// The int is converted with ToString and then handled like any single string parameter.
        /// </summary>
        public static StringTF getStringTF(string stringId, int param)
        {
            return GameLocalString.getStringTF(stringId, param.ToString());
        }

        public static StringTF getStringTF(string stringId)
        {
            StringTF stringTF = new StringTF();
            stringTF.stringId = stringId;
            return stringTF;
        }

        /// <summary>
        /// Example: GetString(id, "7") looks up the template for id, wraps "7" in a StringTF and
        /// formats it.
        /// </summary>
        public static string GetString(string stringId, params string[] param)
        {
            StringTF stringTF = GameLocalString.getStringTF(stringId, param);
            return GameLocalString.getStringFromStringTF(stringTF);
        }
    }
}
