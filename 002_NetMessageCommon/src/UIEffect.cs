/*
 * Shows a 3D effect inside the UI by rendering it offscreen. Create instantiates a UIEffect studio
 * prefab at the position set in the panel's UIEffectData and parents the effect prefab under its
 * PG_EffectAnchor. It points the studio's PG_UIEffectCamera at a new RenderTexture and shows that
 * texture through a RawImage on the panel, using a cloned material. Update, OnEnable and OnDisable
 * keep the studio's active state equal to the panel's activeInHierarchy. Create may be called
 * again and first frees the previous studio and texture; Destroy frees what Create built.
 */
using System;
using UnityEngine;
using LocalModels.Bean;
using UnityEngine.UI;

public class UIEffect : MonoBehaviour {

    /// <summary>
    /// The effect prefab path from UIEffectData is appended to this Resources prefix.
    /// </summary>
    private const string UI_EFFECT_BASE_PATH = "UIEffect/";

    /// <summary>
    /// The material name, either the default below or the one from UIEffectData, is appended to
    /// this prefix.
    /// </summary>
    private const string UI_EFFECT_MATERIAL_BASE_PATH = "UIEffect/UIEffectParticles/";

    private const string DEFAULT_UI_EFFECT_MATERIAL_NAME = "UIEffectParticle";

    protected GameObject m_uiEffectGameObject;

    protected GameObject m_uiEffectPanelGameObject;

    protected GameObject m_effectGameObject;

	protected GameObject m_effectAnchor;

    protected UIEffectData m_uiEffectData;

    /// <summary>
    /// Owned by this component: it is released and destroyed both on a repeat Create and in
    /// Destroy.
    /// </summary>
    private RenderTexture m_renderTexture;

    private RawImage m_rawImage;

    /// <summary>
    /// A per-instance clone of the material asset, so destroying it leaves the shared asset
    /// untouched.
    /// </summary>
    private Material m_effectMaterial;


    public GameObject UIEffectGameObject
    {
        get { return m_uiEffectGameObject; }
    }

    public void Create(GameObject uiEffectPanelGameObject, string uiEffectGameObjectName = null)
    {
        m_uiEffectPanelGameObject = uiEffectPanelGameObject;
        m_uiEffectData = uiEffectPanelGameObject.GetComponent<UIEffectData>();

        // Create needs a UIEffectData on the panel and throws without one. The panel reference is
        // already stored at that point.
        if (m_uiEffectData == null)
        {
            throw new Exception("GameObject doesn't have UIEffectData");
        }

        // A repeat Create frees the previous studio and texture first. The RawImage is kept and
        // reused.
        if (m_uiEffectGameObject)
        {
            Destroy(m_uiEffectGameObject);
        }
        if (m_renderTexture)
        {
            m_renderTexture.Release();
            Destroy(m_renderTexture);
        }

        var sourceUIEffect = ResourcesManager.Load("UI/UIEffect/UIEffect", typeof(GameObject));
        m_uiEffectGameObject = (GameObject)Instantiate(sourceUIEffect);
        if (string.IsNullOrEmpty(uiEffectGameObjectName))
        {
            // With no name given, the panel name is appended to the clone's name. For example, a
            // panel named Fire gives UIEffect(Clone)Fire.
            m_uiEffectGameObject.name += uiEffectPanelGameObject.name;
        }
        else
        {
            m_uiEffectGameObject.name = uiEffectGameObjectName;
        }
        m_uiEffectGameObject.transform.position = m_uiEffectData.m_studioPosition;

        var sourceEffect = ResourcesManager.Load(UI_EFFECT_BASE_PATH + m_uiEffectData.m_effectPrefabPath, typeof (GameObject));
        m_effectGameObject = (GameObject) Instantiate(sourceEffect);
		m_effectAnchor = GameUtil.FindGameObjectByName(m_uiEffectGameObject, "PG_EffectAnchor");
		// Passing false for worldPositionStays keeps the prefab's local transform relative to the
		// anchor.
		m_effectGameObject.transform.SetParent(m_effectAnchor.transform, false);

        // The third argument is the depth buffer size in bits.
        m_renderTexture = new RenderTexture(m_uiEffectData.m_renderTextureWidth, m_uiEffectData.m_renderTextureHight, 16);
        GameObject cameraGameObject = GameUtil.FindGameObjectByName(m_uiEffectGameObject, "PG_UIEffectCamera");
        Camera camera = cameraGameObject.GetComponent<Camera>();
        camera.targetTexture = m_renderTexture;
        // The RawImage is added only once, so a repeat Create never gives the panel a second one.
        if (m_rawImage == null)
        {
            m_rawImage = uiEffectPanelGameObject.AddComponent<RawImage>();
            // Turning off raycastTarget lets clicks pass through the effect image.
            m_rawImage.raycastTarget = false;
        }
        m_rawImage.texture = m_renderTexture;

        var materialName = DEFAULT_UI_EFFECT_MATERIAL_NAME;
        if (!string.IsNullOrEmpty(m_uiEffectData.m_effectMaterialPerfabPath))
        {
            materialName = m_uiEffectData.m_effectMaterialPerfabPath;
        }
        Material effectMaterialAsset = (Material) ResourcesManager.Load(UI_EFFECT_MATERIAL_BASE_PATH + materialName,
            typeof (Material));
        Material effectMaterialClone = (Material) Instantiate(effectMaterialAsset);
        // The previous material clone is destroyed only after the new one exists.
        if (m_effectMaterial)
        {
            Destroy(m_effectMaterial);
        }
        m_effectMaterial = effectMaterialClone;
        m_rawImage.material = effectMaterialClone;

        // Matches the studio's active state to the panel at once, instead of waiting for the next
        // frame.
        Update();
    }

    /// <summary>
    /// This parameterless overload frees what Create built. The calls inside that pass an argument
    /// resolve to UnityEngine.Object.Destroy. The UIEffect component itself stays on the panel.
    /// </summary>
    public void Destroy()
    {
        if (m_rawImage)
        {
            Destroy(m_rawImage);
            m_rawImage = null;
        }
        if (m_renderTexture)
        {
            m_renderTexture.Release();
            Destroy(m_renderTexture);
            m_renderTexture = null;
        }
        if (m_effectMaterial)
        {
            Destroy(m_effectMaterial);
            m_effectMaterial = null;
        }

        if (m_uiEffectGameObject)
        {
            Destroy(m_uiEffectGameObject);
            m_uiEffectGameObject = null;
        }
        // With the panel reference cleared, Update stops syncing.
        m_uiEffectPanelGameObject = null;
    }

    public void SetActive(bool active)
    {
        // Needs a prior Create, because both references are used without checks.
        m_uiEffectGameObject.SetActive(active);
        m_uiEffectPanelGameObject.SetActive(active);
    }

    public void RestartEffect()
    {
		// Removes every child under the anchor, then spawns a fresh copy of the effect prefab in
		// the same place.
		GameUtil.DestoryAllChildren (m_effectAnchor, null);
        var sourceEffect = ResourcesManager.Load(UI_EFFECT_BASE_PATH + m_uiEffectData.m_effectPrefabPath, typeof(GameObject));
        m_effectGameObject = (GameObject)Instantiate(sourceEffect);
		m_effectGameObject.transform.SetParent(m_effectAnchor.transform, false);
    }

    /// <summary>
    /// UI GameObject OnEnable后流程走过
    /// </summary>
    void OnEnable()
    {
        //这里保证镜像激活
        Update();
    }

    /// <summary>
    /// UI GameObject OnDisable前流程走过
    /// </summary>
    void OnDisable()
    {
        //这里保证镜像Disable
        Update();
    }

    void Update()
    {
        //这里保证镜像与主体激活一致
        if (m_uiEffectPanelGameObject && m_uiEffectGameObject)
        {
            // When the panel or any of its parents is inactive, the studio is deactivated as well.
            m_uiEffectGameObject.SetActive(
                m_uiEffectPanelGameObject.activeInHierarchy);
        }
    }
}
