/*
 * Turns a tagged string into a row of child objects, each showing either a text run or a sprite.
 * OnSetData parses the string through StringUtil into segments and decides for each one whether it
 * is text or an image path. OnRefresh then destroys the children it built before and creates one
 * child per segment under RootGameObject, each sized to its content by a ContentSizeFitter. The
 * font size is read only while building, so SetFontSize must come before OnRefresh to affect the
 * text.
 */
#region Using Namespace

using GameLogic;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

#endregion //Using Namespace

namespace ViewModules.ViewCommon
{
	// 一段文本后面的图片
	public class TextAndImagePanel : RepeatViewItem
	{
		#region Member Variable

		/// <summary>
		/// One parsed segment: context is the text to show, or the sprite's resource path when
		/// isImage is true.
		/// </summary>
		class TextAndImageInfo
		{
			public bool isImage = false;
			public string context = null;
		};

		List<TextAndImageInfo> m_textAndImageInfos = new List<TextAndImageInfo>();
		int m_fontSize = 14;

		/// <summary>
		/// Children built by the last OnRefresh, kept so Clear can destroy them before the next
		/// build.
		/// </summary>
		List<GameObject> m_gameObjects = new List<GameObject>();
		#endregion //Member Variable end

		#region Methods

		protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
		{

		}

		protected override void OnRefresh()
		{
			// Without this, each refresh would add a second set of children beside the old ones.
			Clear();

			foreach (var p in m_textAndImageInfos)
			{
				GameObject o = new GameObject();
				o.transform.parent = RootGameObject.transform;
				m_gameObjects.Add(o);

				if (p.isImage)
				{
					var sprite = (Sprite)ResourcesManager.Load(p.context, typeof(Sprite));
					var img = o.AddComponent<Image>();
					img.sprite = sprite;
					img.SetNativeSize();
				}
				else
				{
					var txt = o.AddComponent<Text>();
					txt.text = p.context;
					var font = ResourcesManager.Load("UI/Font/SourceHanSansSC-Medium", typeof(Font)) as Font;
					txt.font = font;
					txt.fontSize = m_fontSize;
				}

				var f = o.AddComponent<ContentSizeFitter>();
				f.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
				f.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

				o.name = p.context;
			}


		}

		protected void Clear()
		{
			// 把之前已经生成的游戏对象删除
			m_gameObjects.ForEach(p =>
			{
				MonoBehaviour.Destroy(p);
			});
			m_gameObjects.Clear();
		}

		protected override void OnSetData(object data)
		{
			string formatString = data as string;
			m_textAndImageInfos.Clear();

			// [image=xx]*N[image=xx2]
			// [happytext=xx]*N[happytext=xx2]
			// "*"*
			//解析文本，出来是段落，可以选择用文字或图片展示

			List<StringUtil.HtmlFormatTagInfo> infoList = StringUtil.GetSubStringWithHtmlFormatTag(formatString);
			foreach (var p in infoList)
			{
				TextAndImageInfo info = new TextAndImageInfo();

				// Untagged and color segments are shown as text taken from contextAll, while image
				// tags use only contextBetweenTag.
				if (p.tag == null || p.tag == "color")
				{
					info.isImage = false;
					info.context = p.contextAll;
				}
				else if(p.tag == "image")
				{
					info.isImage = true;
					info.context = p.contextBetweenTag;
				}
				else if(p.tag == "PlayerAttributeKey")
				{
					info.isImage = true;
					// Only the coin and diamond keys map to icons; for example, a
					// PlayerAttributeKey tag holding Gold becomes the path
					// PlayerAttributeKeyIcon/Gold. Any other key or tag throws, which
					// leaves only the segments parsed before it in the list.
					if (p.contextBetweenTag == NetMessageCommon.PlayerAttributeKey.Gold.ToString()
						|| p.contextBetweenTag == NetMessageCommon.PlayerAttributeKey.Diamond.ToString())
						{
							// 根据名称替换对应图片
							info.context = "PlayerAttributeKeyIcon/" + p.contextBetweenTag;
						}
					else
					{
						throw new Exception("Unknown type for PlayerAttributeKey tag. " + p.contextBetweenTag);
					}
				}
				else
				{
					throw new Exception("Unknown tag. tag = " + p.tag + " formatString = " + formatString);
				}
				m_textAndImageInfos.Add(info);
			}
		}

		protected override void OnDestroy()
		{
			Clear();
			m_textAndImageInfos.Clear();
		}

		public void SetFontSize(int fontSize)
		{
			m_fontSize = fontSize;
		}
		#endregion //Methods
	}
}
