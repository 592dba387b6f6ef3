using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;


public class ViewTools
{
    ///führt eine rekursive Traversierung aus allen Objekten auf einem übergebenen GameObject aus
    ///trägt GameObjects mit bestimmtem Namen in die Dictionary-Collection ein ;
    ///Rückgabe von Dictonary, 在执行如此多的成员对象模式PG_XXX传递string map=>A game object Collection.
    public static Dictionary<string, GameObject> collectAllGameObjects(GameObject rootGameObject)
    {
        Dictionary<string, GameObject> objectMap = new Dictionary<string, GameObject>();
        CollectAllGameObject(objectMap, rootGameObject);
        return objectMap;
    }


    //从游戏物体rootGameObject收集以PG_开头的子游戏物体
    private static void CollectAllGameObject(Dictionary<string, GameObject> objectMap, GameObject gameObject)
    {
        if (gameObject.name.StartsWith("PG_"))
        {
            if (objectMap.ContainsKey(gameObject.name))
            {
                objectMap[gameObject.name] = gameObject;
            }
            else
            {
                objectMap.Add(gameObject.name, gameObject);
            }

        }

        for (int i = 0; i < gameObject.transform.childCount; ++i)
        {
            ViewTools.CollectAllGameObject(objectMap, gameObject.transform.GetChild(i).gameObject);
        }
    }


    public static void subscribeButtonEvent(GameObject gameObject, UnityAction action, bool haveSound = true)
    {
        Button button = gameObject.GetComponent<Button>();
        if (button == null)
        {
            LogUtil.Error("Target GameObject did not have a Button Component! " + gameObject.name);
        }

#if !XUNIPING
        if (haveSound)
        {
            UnityAction tmpAction = () => 
            {
                PlayButtonSound(gameObject.name);
            };
            button.onClick.AddListener(tmpAction);
        }
#endif

        button.onClick.AddListener(action);
    }

    public static void PlayButtonSound(string gameObjectName)
    {
        //侠路相逢，胜利、失败两个界面所有的按钮都不能有声音，所以取消调该方法
    }

    public static void removeButtonEvent(GameObject gameObject, UnityAction action)
    {
        Button button = gameObject.GetComponent<Button>();
        button.onClick.RemoveListener(action);
    }

    public static void subscribeScrollButtonEvent(GameObject gameObject, UnityAction<ScrollButton.Direction> action)
    {
        ScrollButton button = gameObject.GetComponent<ScrollButton>();
        button.scrollEvent.AddListener(action);
    }

    public static void subscribeScrollButtonClickedEvent(GameObject gameObject, UnityAction<PointerEventData> action)
    {
        ScrollButton button = gameObject.GetComponent<ScrollButton>();
        button.clickedEvent.AddListener(action);
    }


    public static void PlayToggleSound(Toggle toggle)
    {
        if (!toggle.isOn)
        {
            return;
        }
        string tmpName = toggle.gameObject.name;
    }

   
    public static void subscribeToggleEvent(GameObject gameObject, UnityAction<bool> action)
    {
        Toggle toggle = gameObject.GetComponent<Toggle>();
#if !XUNIPING
        toggle.onValueChanged.AddListener((bool isOn) =>
        {
            if (isOn)
            {
                PlayButtonSound(gameObject.name);
            }
            
        });
#endif
        toggle.onValueChanged.AddListener(action);
    }


    public static void removeToggleEvent(GameObject gameObject, UnityAction<bool> action)
    {
        Toggle toggle = gameObject.GetComponent<Toggle>();
        toggle.onValueChanged.RemoveListener(action);
    }

    public static void subscribeLongPressedButtonLongPressedEvent(GameObject gameObject, UnityAction action)
    {
        LongPressedButton button = gameObject.GetComponent<LongPressedButton>();
        button.OnLongPressed.AddListener(action);
    }

    public static void subscribeLongPressedButtonClickedEvent(GameObject gameObject, UnityAction action, bool haveSound = true)
    {
        LongPressedButton button = gameObject.GetComponent<LongPressedButton>();

#if !XUNIPING
        if (haveSound)
        {
            button.onClick.AddListener(() =>
           {
               PlayButtonSound(gameObject.name);
           });
        }
#endif
        button.onClick.AddListener(action);
    }

    public static void subscribeSchemeButtonClickedEvent(GameObject gameObject, UnityAction<System.Object> action)
    {
        SchemeButton button = gameObject.GetComponent<SchemeButton>();
        button.OnSchemeButtonClicked.AddListener(action);
    }


    public static void subscribeRepeatButtonEvent(GameObject gameObject, UnityAction<int, System.Object> action)
    {
        RepeatButton button = gameObject.GetComponent<RepeatButton>();
        button.OnRepeat.AddListener(action);
    }


    public static void subscribeInputFieldChangedEvent(GameObject gameObject, UnityAction<string> action)
    {
        InputField field = gameObject.GetComponent<InputField>();
        field.onValueChanged.AddListener(action);
    }
	
	// 设置物体的层
	public static void setGameObjectLayer(GameObject obj, string layer)
	{
		obj.layer = LayerMask.NameToLayer(layer);
		foreach(Transform trans in obj.transform)
		{
			trans.gameObject.layer = LayerMask.NameToLayer(layer);
			setGameObjectLayer(trans.gameObject, layer);
		}
	}
}
