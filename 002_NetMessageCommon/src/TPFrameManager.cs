/*
 * Loads TexturePacker JSON frame lists from Resources, caches them per prefix name, and maps a
 * chosen frame onto a material. Init must run first to create the cache. InitByTexturePackerJson
 * then fills one entry per prefix, and the lookups read that entry. SetTexture turns a frame's
 * pixel rectangle into a texture offset and scale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TPFrameManager
{
	/// <summary>
	/// Cache keyed by the JSON prefix name; each value joins the frames of every numbered JSON file
	/// for that prefix.
	/// </summary>
	private Dictionary<string, List<TPFrameInfo>> m_tpFrameInfosMap;

	public void Init()
	{
		m_tpFrameInfosMap = new Dictionary<string, List<TPFrameInfo>>();
	}

	/// <summary>
	/// A prefix already in the cache is skipped, so a later call with the same prefix but a
	/// different directory keeps the first result.
	/// </summary>
	public void InitByTexturePackerJson(string texturePackerJsonDirPath, string texturePackerJsonPrefixName)
	{
		if (!m_tpFrameInfosMap.ContainsKey(texturePackerJsonPrefixName))
		{
			List<TPFrameInfo> list = AnalysisTexturePacker(texturePackerJsonDirPath, texturePackerJsonPrefixName);
			m_tpFrameInfosMap.Add(texturePackerJsonPrefixName, list);
		}
	}

	/// <summary>
	/// Returns null for a name that was never loaded instead of throwing.
	/// </summary>
	public List<TPFrameInfo> GetTPFrameInfos(string tpFrameName)
	{
		if (!m_tpFrameInfosMap.ContainsKey(tpFrameName))
		{
			return null;
		}
		return m_tpFrameInfosMap[tpFrameName];
	}

	/// <summary>
	/// Unlike GetTPFrameInfos, the indexer throws KeyNotFoundException for an unloaded name; for a
	/// loaded name with no frame called sourceResName plus ".png", List.Find yields null.
	/// </summary>
	public TPFrameInfo GetTPFrameInfoBySourceResourceName(string tpFrameName, string sourceResName)
	{
		List<TPFrameInfo> list = m_tpFrameInfosMap[tpFrameName];
		TPFrameInfo tPFrameInfo = list.Find((TPFrameInfo p) => p.filename.Equals(sourceResName + ".png"));
		return tPFrameInfo;
	}

	/// <summary>
	/// Reads prefix0, prefix1 and so on up to prefix99 under the directory and stops at the first
	/// missing asset. With prefix0 and prefix1 present and prefix2 absent, two files are parsed and
	/// their frames are appended in that order.
	/// </summary>
	public List<TPFrameInfo> AnalysisTexturePacker(string texturePackerJsonDirPath, string texturePackerJsonPrefixName)
	{
		List<TPFrameInfo> list = new List<TPFrameInfo>();
		for (int i = 0; i < 100; i++)
		{
			string path = texturePackerJsonDirPath + "/" + texturePackerJsonPrefixName + i;
			TextAsset textAsset = Resources.Load<TextAsset>(path);
			if ((UnityEngine.Object)textAsset == (UnityEngine.Object)null)
			{
				break;
			}
			List<TPFrameInfo> collection = TPFrameUtil.AnalysisTexturePacker(textAsset, texturePackerJsonDirPath);
			list.AddRange(collection);
		}
		return list;
	}

	public void SetTexture(Material targetMaterial, TPFrameInfo tpFrameInfo)
	{
		Texture texture = (Texture)Resources.Load(tpFrameInfo.texturePath, typeof(Texture));
		targetMaterial.mainTexture = texture;
		// Frame y counts from the top of the sheet, while texture offsets count from the bottom,
		// hence the 1 minus the frame's bottom edge. On a 512x512 sheet, a 64x128 frame at (128,
		// 0) gets offset (0.25, 0.75) and scale (0.125, 0.25).
		targetMaterial.mainTextureOffset = new Vector2((float)tpFrameInfo.frame.x / (float)texture.width, 1f - (float)(tpFrameInfo.frame.y + tpFrameInfo.frame.height) / (float)texture.height);
		targetMaterial.mainTextureScale = new Vector2((float)tpFrameInfo.frame.width / (float)texture.width, (float)tpFrameInfo.frame.height / (float)texture.height);
	}
}

/// <summary>
/// Frame set names kept as static string fields rather than constants.
/// </summary>
public class TPFrameName
{
	public static string CardInCaptureInScene = "CardInCaptureInScene";

	public static string StrategyEffectName = "StrategyEffectName";

	public static string NumberInScene = "NumberInScene";

	public static string DealerNumberInScene = "DealerNumberInScene";

	public static string StrategyBoardInScene = "StrategyBoardInScene";

	public static string PassiveSkillBoardInScene = "PassiveSkillBoardInScene";

	public static string CardInHandInUI = "CardInHandInUI";

	public static string CardDetailInUI = "CardDetailInUI";
}
