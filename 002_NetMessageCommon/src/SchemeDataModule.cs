/*
 * Turns scheme buttons into links that open a platform-specific URL. InitSchemeButton fills a
 * button's label from the scheme template, stores the template id on its SchemeButton and
 * subscribes the click to the game launcher's handler. OnButtonClick raises SchemeButtonClicked
 * with the id, and OnHandleEvent resolves the URL for the running platform and opens it.
 */
using UnityEngine;
using UnityEngine.UI;
using NetMessageCommon;
using Data;
using LocalModels.Bean;

public class SchemeDataModule : DataModule
{
    public SchemeDataModule()
    {

    }
    public override string OnGetModuleName()
    {
        return DataModuleName.SchemeDataModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.SchemeButtonClicked, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;

        switch (eventId)
        {
            case EventId.SchemeButtonClicked:
                {
                    // A payload that isn't a string arrives here as null.
                    string schemeTemplateId = eventObject.m_eventData as string;
                    Debug.Log("schemeTemplateId = " + schemeTemplateId);

                    string url = GetSchemeUrl(schemeTemplateId);
                    // Nothing opens when the platform has no branch or the template's URL for it
                    // is empty.
                    if (!string.IsNullOrEmpty(url)) {
                        Application.OpenURL(url);
                    }
                }

                break;
        }
    }

    public void InitSchemeButton(GameObject objButton, string schemeTemplateId)
    {
        // A null id is only logged; the lookup below still runs with it.
        if (schemeTemplateId == null)
        {
            LogUtilServer.All.Error("schemeTemplateId == null. GameObject name is : "+ objButton.name);
        }
        Text text = objButton.GetComponentInChildren<Text>(true);
        Scheme_Scheme schemeModel = LocalModels.LocalModelManager.Instance.GetScheme_SchemeModelInstance().GetElementById(schemeTemplateId);
        text.text = schemeModel.ShowString;
        SchemeButton schemeButton = objButton.GetComponent<SchemeButton>();
        schemeButton.m_schemeTemplateId = schemeTemplateId;
        
        ViewTools.subscribeSchemeButtonClickedEvent(objButton, Singleton<FiveGameApp>.getSingleton().GameLauncher.GetComponent<GameLauncher.GameLauncher>().OnButtonClick);
    }

    public void DestorySchemeButton()
    {

    }

    public string GetSchemeUrl(string schemeTemplateId) {

        Scheme_Scheme schemeModel = LocalModels.LocalModelManager.Instance.GetScheme_SchemeModelInstance().GetElementById(schemeTemplateId);

        string url = null;
        // Windows and macOS, player or editor, use SchemePC; Android and iPhone have their own
        // fields; any other platform returns null.
        if (Application.platform == RuntimePlatform.WindowsPlayer 
            || Application.platform == RuntimePlatform.WindowsEditor 
            || Application.platform == RuntimePlatform.OSXPlayer 
            || Application.platform == RuntimePlatform.OSXEditor)
        {
            url = schemeModel.SchemePC;
        }
        else if (Application.platform == RuntimePlatform.Android) {
            url = schemeModel.SchemeAndroid;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer) {
            url = schemeModel.SchemeIOS;
        }

        return url;
    }

    public void OnButtonClick(object schemeTemplateId)
    {
        GameUtil.DispatchEvent(EventId.SchemeButtonClicked, schemeTemplateId);
    }
}
