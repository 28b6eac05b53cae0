/*
 * Shows a medal icon on either a UI Image or a SpriteRenderer, as m_ObjType selects. Init looks up
 * the medal config: with an icon path and name it starts an atlas load and keeps the icon hidden
 * until Update finds the sprite; otherwise the common default sprite is shown at once.
 * SetViewVisible(false) and destruction release the loaded atlas.
 */
using StaticData;
using System;
using UnityEngine;
using UnityEngine.UI;

public class MedalItem : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Obj;
    [SerializeField]
    private MedalObjType m_ObjType;

    private AtlasLoader m_AtlasLoader;
    private int m_Priority;
    private string m_IconName = string.Empty;
    /// <summary>
    /// True once nothing is left to apply; false while Update still waits on the atlas.
    /// </summary>
    private bool IconSet = true;

    public int Priority
    {
        get
        {
            return m_Priority;
        }
    }

    public void Init(int medalId)
    {
        // Hidden until SetViewVisible; an atlas icon appears once Update sets its sprite.
        gameObject.SetActive(false);

        string iconPath = string.Empty;
        MedalConf conf = AchievementLogic.Instance.GetMedalConfById(medalId);
        // An unknown medal id falls through to the default sprite.
        if (conf == null)
        {
            m_IconName = string.Empty;
            iconPath = string.Empty;
        }
        else
        {
            m_IconName = conf.Icon;
            iconPath = conf.IconPath;
        }

        if (!string.IsNullOrEmpty(iconPath) && !string.IsNullOrEmpty(m_IconName))
        {
            m_AtlasLoader = AtlasLoader.LoadAtlas(iconPath);
            IconSet = false;
        }
        else
        {
            IconSet = true;
            if (m_ObjType == MedalObjType.Image)
            {
                Image image = m_Obj.GetComponent<Image>();
                image.sprite = CommonUI.Instance.GetMedalDefaultSprite();
                image.SetNativeSize();
            }       
            else if (m_ObjType == MedalObjType.Renderer)
            {
                SpriteRenderer spriteRenderer = m_Obj.GetComponent<SpriteRenderer>();
                spriteRenderer.sprite = CommonUI.Instance.GetMedalDefaultSprite();
            }       
        }
        // The default sprite shows at once; an atlas icon waits for Update.
        m_Obj.SetActive(IconSet);
    }

    public void SetViewVisible(bool flag)
    {
        // Both cases activate the object; false also releases the atlas and hides the icon, which
        // then stays hidden until Init runs again.
        gameObject.SetActive(true);
        if (!flag)
        {
            if(m_AtlasLoader != null)
            {
                m_AtlasLoader.ReleaseAtlas();
                m_AtlasLoader = null;
            }
            IconSet = false;
            m_Obj.SetActive(false);
        }
    }

    private void Update()
    {
        if(!IconSet && m_AtlasLoader != null && m_AtlasLoader.AssetReady)
        {
            // The lower-cased name is looked up once; a missing sprite hides the icon and logs the
            // atlas name, and either way no further lookups follow.
            string iconName = m_IconName.ToLower();
            var icon = m_AtlasLoader.GetSprite(iconName);
            if(icon != null)
            {
                m_Obj.SetActive(true);
                if (m_ObjType == MedalObjType.Image)
                {
                    Image image = m_Obj.GetComponent<Image>();
                    image.sprite = icon;
                    // The Image takes the sprite's native size; the SpriteRenderer path does not
                    // resize.
                    image.SetNativeSize();
                }
                else if (m_ObjType == MedalObjType.Renderer)
                {
                    SpriteRenderer spriteRenderer = m_Obj.GetComponent<SpriteRenderer>();
                    spriteRenderer.sprite = icon;
                }
            }
            else
            {
                m_Obj.SetActive(false);
                GlobalFunc.LogError(m_IconName + " is not exist in " + m_AtlasLoader.AtlasName);
            }
            IconSet = true;
        }
    }

    private void Release()
    {
        if (m_AtlasLoader != null)
        {
            m_AtlasLoader.ReleaseAtlas();
            m_AtlasLoader = null;
        }
        IconSet = false;
        m_Obj.SetActive(false);
    }

    /// <summary>
    /// Releases the atlas when the object is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        Release();
    }

}
