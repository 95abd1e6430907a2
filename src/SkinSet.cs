/*
 * One entry in the skin list. SkinView calls SetValue for each skin. The first call caches the
 * child widgets, the skin and the owning view, and registers the click handler; every call
 * refreshes the name, the lock overlay, the selection mark and the skin image. Clicking an
 * unlocked skin moves the selection from SkinView.CurSkin to this entry and stores its ID in
 * DataManager, while clicking a locked one opens the SetSkinData dialog for it.
 */
using BlackHole.Managers;
using ZallaVexFramework.Log;
using ZallaVexFramework.UI;
using UnityEngine;
using UnityEngine.UI;
using QFramework;

public class SkinSet : MonoBehaviour
{
    public Text Name;
    public Image Select;
    public Image Lock;
    public Image Mask;
    public Skins_BlackHole Skin;

    public Image felix;

    public Button m_Button;

    public SkinView m_skinView;


    /// <summary>
    /// Guards the one-time setup, so the click listener is added only once however often SetValue
    /// runs.
    /// </summary>
    public bool init;

    public void SetValue(Skins_BlackHole skin,SkinView skinView)
    {
        if (!init)
        {
            init = true;
            m_skinView = skinView;
            Name = transform.Find("Name").GetComponent<Text>();
            Lock = transform.Find("lock").GetComponent<Image>();
            Select = transform.Find("choose").GetComponent<Image>();
            Mask = transform.Find("skinmask").GetComponent<Image>();
            Skin = skin;
            m_Button = transform.GetComponent<Button>();

            // The handler reads the Skin field, set on the first call, while the log uses the skin
            // passed to that call.
            m_Button.onClick.AddListener(() =>
            {
                if (Skin.IsUnlocked == 1)
                {
                    this.Log(skin.UIName+" is unLock");
                    // When no current skin is recorded, an unlocked skin opens the unlock dialog
                    // instead of being selected.
                    if (m_skinView.CurSkin != null)
                    {
                        m_skinView.CurSkin.SetUnSelect();
                        SetSelect();
                        m_skinView.CurSkin = this;
                        DataManager.Instance.CurrentSkinID = Skin.ID;
                    }
                    else
                    {
                        // SetInfo is called on SetSkinData.Instance, which is set in that dialog's
                        // Show, so this relies on OpenUI having shown the dialog.
                        UIMgr.OpenUI<SetSkinData>();
                        SetSkinData.Instance.SetInfo(Skin);
                    }
                }
                else
                {
                    UIMgr.OpenUI<SetSkinData>();
                    SetSkinData.Instance.SetInfo(Skin);
                }
            });
        }
        Name.text = skin.UIName;
        // The lock and mask show only when IsUnlocked is 0; any other value hides them.
        if (skin.IsUnlocked == 0)
        {
            Lock.enabled = true;
            Mask.enabled = true;
        }
        else
        {
            Lock.enabled = false;
            Mask.enabled = false;
        }

        Select.enabled = false;
        // The selection mark is cleared first and then set only when this skin's ID equals
        // DataManager's current skin ID.
        if (DataManager.Instance.CurrentSkinID == skin.ID)
        {
            Select.enabled = true;
        }
        // Activates the child named by the FileName_UI of DataManager's entry for this skin's ID;
        // SkinData must contain that ID, and the entry prefab must have a child with that name.
        transform.Find(DataManager.Instance.SkinData[skin.ID].FileName_UI).gameObject.SetActive(true);
        
    }

    /// <summary>
    /// 设置按键为选择状态
    /// </summary>
    public void SetSelect()
    {
        Select.enabled = true;
    }

    public void SetUnSelect()
    {
        Select.enabled = false;
    }
}
