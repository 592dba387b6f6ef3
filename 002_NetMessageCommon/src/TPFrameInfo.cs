/*
 * One sprite of a TexturePacker atlas, read from the atlas's JSON data file (TextAsset).
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public class TPFrameRect
{
    public int x;
    public int y;
    public int width;
    public int height;
}

public class TPFrameInfo
{
    /// <summary>
    /// The source image name as packed, e.g. "Card01.png".
    /// </summary>
    public string filename;
    /// <summary>
    /// Resources path of the atlas texture: the JSON's folder plus meta.image without extension.
    /// </summary>
    public string texturePath;
    /// <summary>
    /// The sprite's pixel rectangle in the atlas, rows counted from the top.
    /// </summary>
    public TPFrameRect frame = new TPFrameRect();
}

public static class TPFrameUtil
{
    /// <summary>
    /// Reads TexturePacker's JSON ("frames" as a hash keyed by file name or as an array with
    /// "filename", and "meta.image").
    /// </summary>
    public static List<TPFrameInfo> AnalysisTexturePacker(TextAsset textAsset, string texturePackerJsonDirPath)
    {
        List<TPFrameInfo> list = new List<TPFrameInfo>();
        using (JsonDocument doc = JsonDocument.Parse(textAsset.text))
        {
            JsonElement root = doc.RootElement;
            string texturePath = texturePackerJsonDirPath + "/" + textAsset.name;
            JsonElement meta;
            JsonElement image;
            if (root.TryGetProperty("meta", out meta) && meta.TryGetProperty("image", out image))
            {
                texturePath = texturePackerJsonDirPath + "/" + Path.GetFileNameWithoutExtension(image.GetString());
            }
            JsonElement frames = root.GetProperty("frames");
            if (frames.ValueKind == JsonValueKind.Array)
            {
                foreach (JsonElement item in frames.EnumerateArray())
                {
                    list.Add(ReadFrame(item.GetProperty("filename").GetString(), item, texturePath));
                }
            }
            else
            {
                foreach (JsonProperty property in frames.EnumerateObject())
                {
                    list.Add(ReadFrame(property.Name, property.Value, texturePath));
                }
            }
        }
        return list;
    }

    private static TPFrameInfo ReadFrame(string filename, JsonElement item, string texturePath)
    {
        TPFrameInfo info = new TPFrameInfo();
        info.filename = filename;
        info.texturePath = texturePath;
        JsonElement frame = item.GetProperty("frame");
        info.frame.x = frame.GetProperty("x").GetInt32();
        info.frame.y = frame.GetProperty("y").GetInt32();
        info.frame.width = frame.GetProperty("w").GetInt32();
        info.frame.height = frame.GetProperty("h").GetInt32();
        return info;
    }
}
