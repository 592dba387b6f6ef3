/*
 * Computes MD5 digests as lowercase hex strings for text and for files, and keeps two XML
 * manifests. One manifest lists the file names of a directory with their digests; the other holds
 * a description plus the digest of that list file. Files are read and written through FileUtil,
 * and XML is built in memory with XmlDocument, turned into bytes, then saved.
 * GenerateMd5OfFileMD5InfoListForDirectory hashes dirPath/md5list.xml, so the list has to be saved
 * under that name before it is called.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using System.Xml;
using System.Collections.Generic;

public class MD5Util
{
    ///
    /// 加密字符串。
    ///
    /// <param name="sourceString">原字符串</param>
    /// <returns>加密后的字符串</returns>
    public static string GetMD5HashFromUTF8(string sourceString)
    {
        try
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            // The text is UTF-8 encoded before hashing; "x2" turns each of the 16 digest bytes
            // into two lowercase hex digits (byte 0x0A gives "0a"), so the result has 32
            // characters.
            byte[] retVal = md5.ComputeHash(Encoding.UTF8.GetBytes(sourceString));
            md5.Dispose();
            StringBuilder pass = new StringBuilder();

            for (int i = 0; i < retVal.Length; ++i)
            {
                pass.Append(retVal[i].ToString("x2"));
            }

            return pass.ToString();
        }
        catch (Exception ex)
        {
            // Any failure, such as a null sourceString, is rethrown as a plain Exception that
            // carries only the original message.
            throw new Exception("GetMD5HashFromFile() fail,error:" + ex.Message);
        }
    }

    ///
    /// 获取文件的 MD5 值。
    ///
    /// <param name="fileName">文件名</param>
    /// <returns>MD5 值</returns>
    public static string GetMD5HashFromFile(string fileName)
    {
        try
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            // Hashes the whole byte array FileUtil.LoadFile returns; the output format matches
            // GetMD5HashFromUTF8.
            byte[] retVal = md5.ComputeHash(FileUtil.LoadFile(fileName, false));
            md5.Dispose();
            StringBuilder pass = new StringBuilder();

            for (int i = 0; i < retVal.Length; ++i)
            {
                pass.Append(retVal[i].ToString("x2"));
            }

            return pass.ToString();
        }
        catch (Exception ex)
        {
            throw new Exception("GetMD5HashFromFile() fail,error:" + ex.Message);
        }
    }

    public static List<FileMD5Info> GenerateFileMD5InfoListOfDirectory(string dirPath, string fileExtension)
    {
        List<FileMD5Info> fileMd5Infos = new List<FileMD5Info>();
        // Only files directly inside dirPath are listed; subdirectories are not searched.
        string[] files = System.IO.Directory.GetFiles(dirPath);
        foreach (string file in files)
        {
            // The extension is given without its dot and matched case-sensitively: "xml" matches
            // "a.xml" but not "a.XML".
            if (System.IO.Path.GetExtension(file).Equals("." + fileExtension))
            {
                FileMD5Info info = new FileMD5Info();
                // Drops everything up to the end of the first occurrence of dirPath, then trims
                // slashes at both ends: dirPath "res" and file "res/a.xml" give "a.xml".
                int index = file.IndexOf(dirPath) + dirPath.Length;
                info.fileName = file.Substring(index);
                info.fileName = info.fileName.Trim(new char[] { '\\', '/' });
                info.md5 = GetMD5HashFromFile(file);
                fileMd5Infos.Add(info);
            }
        }

        return fileMd5Infos;
    }

    public static bool SaveFileMD5InfoListToXmlFile(string xmlFilePath, List<FileMD5Info> fileMd5InfoList)
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
        xmlDoc.AppendChild(xmldecl);

        XmlElement root = xmlDoc.CreateElement("Md5List");
        xmlDoc.AppendChild(root);

        foreach (FileMD5Info fileMd5Info in fileMd5InfoList)
        {
            XmlNode fileElement = xmlDoc.CreateElement("file");
            XmlElement fileElementEx = (XmlElement)fileElement;
            XmlAttribute attributeFileName = GetXmlAttribute(xmlDoc, "name", fileMd5Info.fileName);
            XmlAttribute attributeFileMd5 = GetXmlAttribute(xmlDoc, "md5", fileMd5Info.md5);
            fileElementEx.SetAttributeNode(attributeFileName);
            fileElementEx.SetAttributeNode(attributeFileMd5);
            root.AppendChild(fileElement);
        }

        SaveXmlToFile(xmlFilePath, xmlDoc);

        return true;
    }

    public static bool LoadFileMD5InfoListFromXmlFile(string xmlFilePath, out List<FileMD5Info> fileMd5InfoList)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, the loader does not fetch external resources such as DTDs that the
        // file references.
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(xmlFilePath);
        XmlNodeList nodeLs = xmlDoc.DocumentElement.ChildNodes;
        fileMd5InfoList = new List<FileMD5Info>();
        foreach (XmlElement element in nodeLs)
        {
            // Child elements with any other name are skipped.
            if (element.Name.Equals("file"))
            {
                FileMD5Info info = new FileMD5Info();
                info.fileName = element.Attributes["name"].Value;
                info.md5 = element.Attributes["md5"].Value;
                fileMd5InfoList.Add(info);
            }
        }

        return true;
    }

    public static string GenerateMd5OfFileMD5InfoListForDirectory(string dirPath)
    {
        // Reads md5list.xml inside dirPath, so the list must already have been saved there under
        // that name.
        string md5 = GetMD5HashFromFile(dirPath + "/md5list.xml");
        return md5;
    }

    public static bool SaveMd5OfFileMD5InfoListToXmlFile(string xmlFilePath, string descString, string md5String)
    {
        XmlDocument xmlDoc = new XmlDocument();
        XmlDeclaration xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
        xmlDoc.AppendChild(xmldecl);

        // Output shape is a single <FileMD5MD5 desc="..." md5="..."/> root element.
        XmlElement root = xmlDoc.CreateElement("FileMD5MD5");
        xmlDoc.AppendChild(root);

        XmlAttribute descAttribute = GetXmlAttribute(xmlDoc, "desc", descString);
        XmlAttribute md5Attribute = GetXmlAttribute(xmlDoc, "md5", md5String);
        root.SetAttributeNode(descAttribute);
        root.SetAttributeNode(md5Attribute);

        SaveXmlToFile(xmlFilePath, xmlDoc);

        return true;
    }

    /// <summary>
    /// Parses bytes already in memory and reads the desc and md5 attributes of the root element.
    /// </summary>
    public static bool LoadMd5OfFileMD5InfoListFromXmlFile(byte[] fileBytes, out string descString, out string md5String)
    {
        MemoryStream ms = new MemoryStream(fileBytes);
        ms.Position = 0;

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;
        xmlDoc.Load(ms);

        descString = xmlDoc.DocumentElement.Attributes["desc"].Value;
        md5String = xmlDoc.DocumentElement.Attributes["md5"].Value;

        return true;
    }

    public static bool LoadMd5OfFileMD5InfoListFromXmlFile(string xmlFilePath, out string descString, out string md5String)
    {
        // Loads the file through FileUtil and then parses it with the byte-array overload.
        return LoadMd5OfFileMD5InfoListFromXmlFile(FileUtil.LoadFile(xmlFilePath, false), out descString, out md5String);
    }


    static bool SaveXmlToFile(string xmlFilePath, XmlDocument xmlDoc)
    {
        // The document is saved to memory first, so FileUtil.saveFile receives the complete XML
        // bytes in one call.
        MemoryStream ms = new MemoryStream();
        xmlDoc.Save(ms);
        ms.Position = 0;

        FileUtil.saveFile(xmlFilePath, ms.ToArray());

        return true;
    }

    static XmlElement GetXmlElement(XmlDocument doc, string elementName, string value)
    {
        XmlElement xe = doc.CreateElement(elementName);
        xe.InnerText = value;
        return xe;
    }

    static XmlAttribute GetXmlAttribute(XmlDocument doc, string attributeName, string value)
    {
        // InnerText stores the raw value; quotes and ampersands are escaped when the document is
        // saved.
        XmlAttribute xa = doc.CreateAttribute(attributeName);
        xa.InnerText = value;
        return xa;
    }

    public class FileMD5Info
    {
        public string fileName;
        public string md5;
    }
}
