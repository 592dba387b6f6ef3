/*
 * String helpers for truncation with a suffix, joining, key-value list conversion, ASCII counting
 * and a small parser for color-style markup. GetSubStringWithHtmlFormatTag walks the source left
 * to right. It uses GetHtmlFormatTag to find the next tag name and
 * GetSubStringBetweenHtmlFormatTag to locate that tag's opening and closing offsets. It emits
 * plain-text segments, with tag null, for the text outside tags. Closing tags are consumed
 * together with their opening tag, because the walk resumes after the closing '>'.
 */
using System;
using System.Collections.Generic;
using NetMessageCommon;

public class StringUtil
{
    public static string CutOff(string source, int lenReserve, string suffix = "...")
    //保留长度，后缀
    {
        // Longer strings keep lenReserve minus the suffix length characters, then the suffix, so
        // the result is exactly lenReserve long: CutOff("abcdefgh", 5) gives "ab...". A lenReserve
        // shorter than the suffix makes Substring throw ArgumentOutOfRangeException.
        if (source.Length <= lenReserve)
        {
            return source;
        }

        int startIndex = 0;
        int length = lenReserve - suffix.Length;
        string tempString = source.Substring(startIndex, length);
        tempString += suffix;
        return tempString;
    }

    public static string Concat(string targetString, string appendString, string splitString)
    {
        // The separator is added only when targetString has content: Concat("", "b", ",") gives
        // "b", and Concat("a", "b", ",") gives "a,b".
        if (string.IsNullOrEmpty(targetString))
            return appendString;
        return targetString + splitString + appendString;  
    }


    public static Dictionary<string, string> ConvertToDict(List<StringStringKeyValue> stringStringKeyValueList)
    {
        Dictionary<string, string> tempDic = new Dictionary<string, string>();
        foreach (var item in stringStringKeyValueList)
        {
            // Dictionary.Add throws ArgumentException on a duplicate key, so the list must hold
            // unique keys.
            tempDic.Add(item.key, item.value);
        }
        return tempDic;
    }
    public static List<StringStringKeyValue> ConvertToStringStringKeyValueList(string[] strKeyList , string[] strValueList)
    {
        List<StringStringKeyValue> retList = new List<StringStringKeyValue>();
        // Keys and values are paired by index over strKeyList. A shorter strValueList throws
        // IndexOutOfRangeException, and extra values are ignored.
        for (int i = 0; i < strKeyList.Length; i++)
        {
            StringStringKeyValue stringStringKeyValue = new StringStringKeyValue();
            stringStringKeyValue.key = strKeyList[i];
            stringStringKeyValue.value = strValueList[i];
            retList.Add(stringStringKeyValue);
        }
        return retList;
    }

    public static string AssmbleCommaSplitString(params string[] ss)
    {
        string ret = "";
        foreach (string s in ss)
        {
            ret += s;
            ret += ",";
        }
        // TrimEnd removes every trailing comma, not just the last separator, so empty trailing
        // items vanish too: ("a", "", "") gives "a". No arguments give "".
        ret = ret.TrimEnd(",".ToCharArray());
        return ret;
    }

    //获得ascii码字符串长度
    public static int GetAsciiLetterCount(string s)
    {
        int nLen = 0;

        foreach (char c in s)
        {
            // A char is never negative, so this counts UTF-16 code units 0 to 127.
            if ((int)c >= 0 && (int)c <= 127)
            {
                nLen++;
            }
        }

        return nLen;
    }

    //获得非ascii码字符串长度
    public static int GetOtherLetterCount(string s)
    {
        // The remainder counts code units, so a surrogate pair adds two.
        return s.Length - GetAsciiLetterCount(s);
    }

    public class HtmlFormatTagInfo
    {
        /// <summary>
        /// These fields hold offsets in the source of the opening tag's '&lt;' and '&gt;' and the
        /// closing tag's "&lt;/" and '&gt;'. contextAll spans the whole tagged text, and
        /// contextBetweenTag spans the text inside the tags.
        /// </summary>
        public string tag;
        public string contextBetweenTag;
        public string contextAll;
        public int tagStartStartFlagIndex;
        public int tagStartEndFlagIndex;
        public int tagEndStartFlagIndex;
        public int tagEndEndFlagIndex;
    }
    public static bool GetHtmlFormatTag(string source, int startIndex, out string htmlFormatTag)
    {
        htmlFormatTag = null;
        string tagStartStartFlagString = "<";
        string tagStartEndFlagString = ">";
        string tagFormatFlagString = "=";

        // Returns false when no '<' remains after startIndex, and throws when a '<' has no later
        // '>'. The name ends at an '=' that comes before the '>', otherwise at the '>':
        // "<color=#FFFF00>" yields "color" and "<b>" yields "b".
        int index = source.IndexOf(tagStartStartFlagString, startIndex);
        if (index == -1)
        {
            return false;
        }
        int indexEnd = source.IndexOf(tagStartEndFlagString, index);
        if (indexEnd == -1)
        {
            throw new Exception("source = " + source + " startIndex = " + startIndex);
        }
        int flag = source.IndexOf(tagFormatFlagString, index);
        int endIndex = indexEnd;
        if (flag == -1)
        {
            ;
        }
        else
        {
            if (flag < indexEnd)
            {
                endIndex = flag;
            }
        }
        htmlFormatTag = source.Substring(index + 1, endIndex - index - 1);
        return true;
    }

    public static List<HtmlFormatTagInfo> GetSubStringWithHtmlFormatTag(string source)
    {
        // For "x<b>hi</b>y", the walk yields a text segment "x", a b tag with contextBetweenTag
        // "hi", and a text segment "y". An empty source returns an empty list.
        List<HtmlFormatTagInfo> tempList = new List<HtmlFormatTagInfo>();
        int index = 0;
        while (true)
        {
            if (index > source.Length - 1)
            {
                break;
            }
            string htmlFormatTag;
            if (GetHtmlFormatTag(source, index, out htmlFormatTag))
            {
                HtmlFormatTagInfo htmlFormatTagInfo;
                GetSubStringBetweenHtmlFormatTag(source, index, htmlFormatTag, out htmlFormatTagInfo);
                if (index < htmlFormatTagInfo.tagStartStartFlagIndex)
                {
                    HtmlFormatTagInfo retHtmlFormatTagInfoDefault = new HtmlFormatTagInfo();
                    retHtmlFormatTagInfoDefault.tag = null;
                    retHtmlFormatTagInfoDefault.contextAll = source.Substring(index, htmlFormatTagInfo.tagStartStartFlagIndex - index);
                    retHtmlFormatTagInfoDefault.contextBetweenTag = retHtmlFormatTagInfoDefault.contextAll;

                    retHtmlFormatTagInfoDefault.tagStartStartFlagIndex = index;
                    retHtmlFormatTagInfoDefault.tagStartEndFlagIndex = retHtmlFormatTagInfoDefault.tagStartStartFlagIndex;
                    retHtmlFormatTagInfoDefault.tagEndStartFlagIndex = htmlFormatTagInfo.tagStartStartFlagIndex - index - 1;
                    retHtmlFormatTagInfoDefault.tagEndEndFlagIndex = retHtmlFormatTagInfoDefault.tagEndStartFlagIndex;
                    tempList.Add(retHtmlFormatTagInfoDefault);
                }
                tempList.Add(htmlFormatTagInfo);
                index = htmlFormatTagInfo.tagEndEndFlagIndex + 1;
            }
            else
            {
                if (index <= source.Length - 1)
                {
                    HtmlFormatTagInfo retHtmlFormatTagInfoDefault = new HtmlFormatTagInfo();
                    retHtmlFormatTagInfoDefault.tag = null;
                    retHtmlFormatTagInfoDefault.contextAll = source.Substring(index, source.Length - index);
                    retHtmlFormatTagInfoDefault.contextBetweenTag = retHtmlFormatTagInfoDefault.contextAll;
                    retHtmlFormatTagInfoDefault.tagStartStartFlagIndex = index;
                    retHtmlFormatTagInfoDefault.tagStartEndFlagIndex = retHtmlFormatTagInfoDefault.tagStartStartFlagIndex;
                    retHtmlFormatTagInfoDefault.tagEndStartFlagIndex = source.Length - index - 1;
                    retHtmlFormatTagInfoDefault.tagEndEndFlagIndex = retHtmlFormatTagInfoDefault.tagEndStartFlagIndex;
                    tempList.Add(retHtmlFormatTagInfoDefault);
                }
                break;
            }
        }



        return tempList;
    }
    public static bool GetSubStringBetweenHtmlFormatTag(string source, int startIndex, string htmlFormatTag, out HtmlFormatTagInfo info)
    {
        string tagStartStartFlagString = "<";
        string tagStartEndFlagString = ">";
        string tagEndStartFlagString = "</";
        string tagEndEndFlagString = ">";
        info = new HtmlFormatTagInfo();
        // This takes the first "</" after the opening '>' whatever its name, so with nested tags
        // the inner closing tag ends the outer one. In "x<b>hi</b>y" the four offsets are 1, 3, 6
        // and 9. A missing "</" gives -1, which makes the next IndexOf throw
        // ArgumentOutOfRangeException; otherwise the method returns true.
        info.tagStartStartFlagIndex = source.IndexOf(tagStartStartFlagString, startIndex);
        info.tagStartEndFlagIndex = source.IndexOf(tagStartEndFlagString, info.tagStartStartFlagIndex);
        info.tagEndStartFlagIndex = source.IndexOf(tagEndStartFlagString, info.tagStartEndFlagIndex);
        info.tagEndEndFlagIndex = source.IndexOf(tagEndEndFlagString, info.tagEndStartFlagIndex);

        info.tag = htmlFormatTag;
        info.contextAll = source.Substring(info.tagStartStartFlagIndex, info.tagEndEndFlagIndex - info.tagStartStartFlagIndex + 1);
        info.contextBetweenTag = source.Substring(info.tagStartEndFlagIndex + 1, info.tagEndStartFlagIndex - info.tagStartEndFlagIndex - 1);
        return true;
    }

}
