/*
 * Singleton overlay, loaded from the path in its attribute, that plays floating text messages and
 * short-lived image and icon popups. OnSingletonInit reparents it under the scene's UIController
 * and finds its child objects. Each Show overload takes a text object from the UnActivityText
 * pool, or clones the Text template when the pool is empty. It then places the object at startPos
 * and tweens it to endPos with DOTween; when the move finishes, the object is deactivated and
 * returned to the pool. The other Show methods turn on an image or icon, tween its scale to one
 * over the given time and turn it off again when the tween completes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZallaVexFramework.Singleton;
using ZallaVexFramework.UI;
using DG.Tweening;
using QFramework;

[CMonoSingletonPath("UIPrefabs/ShowText/ShowText")]
public class ShowText : CMonoSingleton<ShowText>
{
    #region 变量
    public GameObject Parent;

    public GameObject Text;

    public Image Deep;
    public Image Super;
    public Image NoEnd;
    public GameObject bear_icon;
    public GameObject bigeye_icon;
    public GameObject cat_icon;
    public GameObject felix_icon;
    public GameObject frog_icon;

    public List<GameObject> ActivityText = new List<GameObject>();    //使用中的文本
    /// <summary>
    /// Pool of inactive text clones; an entry is removed when it is handed out and added back in
    /// its move tween's OnComplete callback.
    /// </summary>
    public List<GameObject> UnActivityText = new List<GameObject>();  //未使用的文本
    #endregion
    #region 生命周期

    public override void OnSingletonInit()
    {
        base.OnSingletonInit();
        Text = transform.Find("Text").gameObject;
        // Requires a UIController in the scene; otherwise FindObjectOfType returns null and this
        // line throws.
        Parent = GameObject.FindObjectOfType<UIController>().gameObject;
        transform.SetParent(Parent.transform);
        // SetParent keeps the world transform by default, so the local scale is reset to one after
        // reparenting.
        transform.localScale = Vector3.one;
        Deep = transform.Find("deep").GetComponent<Image>();
        Super = transform.Find("super").GetComponent<Image>();
        NoEnd = transform.Find("noend").GetComponent<Image>();
        bear_icon = transform.Find("bear_icon").gameObject;
        bigeye_icon = transform.Find("bigeye_icon").gameObject;
        cat_icon = transform.Find("cat_icon").gameObject;
        felix_icon = transform.Find("felix_icon").gameObject;
        frog_icon = transform.Find("frog_icon").gameObject;
    }

    /// <summary>
    /// 预创建一定数量Test
    /// </summary>
    void PrefabLoadText()
    {
        // Fills the pool with ten inactive clones of the Text template, parented under this
        // object, so the first ten messages reuse them instead of instantiating.
        for (int i = 0; i < 10; i++)
        {
            GameObject go = Instantiate(Text);
            go.SetActive(false);
            go.transform.SetParent(this.transform);
            UnActivityText.Add(go);
        }
    }

    /// <summary>
    /// 从start到end位置的移动容器的文本（有结束回调）
    /// </summary>
    public void Show(string message, Vector3 startPos, Vector3 endPos, float time)
    {
        // Takes the first pooled object, or makes a new clone when the pool is empty, so the pool
        // grows to the largest number of messages shown at once. Example: three overlapping calls
        // with an empty pool create three clones, and all three go back to the pool when their
        // tweens finish.
        GameObject go;
        if (UnActivityText.Count > 0)
        {
            go = UnActivityText[0];
            UnActivityText.Remove(go);
        }
        else
        {
            go = Instantiate(Text);
            go.transform.SetParent(this.transform);
        }

        go.GetComponent<Text>().text = message;
        go.transform.localPosition = Vector3.one;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        go.transform.localPosition = startPos;
        // The object returns to the pool only in the move tween's OnComplete; DOTween does not run
        // OnComplete for a tween that is killed before it finishes.
        go.transform.DOLocalMove(endPos, time).OnComplete(new TweenCallback(() =>
        {
            UnActivityText.Add(go);
            go.SetActive(false);
        }));
    }

    /// <summary>
    /// Same flow as the previous overload, except that the Text color is set to textColor before
    /// the object is shown.
    /// </summary>
    public void Show(string message, Vector3 startPos, Vector3 endPos, float time, Color textColor)
    {
        GameObject go;
        if (UnActivityText.Count > 0)
        {
            go = UnActivityText[0];
            UnActivityText.Remove(go);
        }
        else
        {
            go = Instantiate(Text);
            go.transform.SetParent(this.transform);
        }

        go.GetComponent<Text>().text = message;
        go.transform.localPosition = Vector3.one;
        go.transform.localScale = Vector3.one;

        go.GetComponent<Text>().color = textColor;
        go.SetActive(true);
        go.transform.localPosition = startPos;
        go.transform.DOLocalMove(endPos, time).OnComplete(new TweenCallback(() =>
        {
            UnActivityText.Add(go);
            go.SetActive(false);
        }));
    }

    /// <summary>
    /// 从start到end位置的移动容器的文本（有缩放和结束回调）
    /// </summary>
    public void Show(string message, Vector3 startPos, Vector3 endPos, Vector3 startScale, Vector3 endScale, float time)
    {
        GameObject go;
        if (UnActivityText.Count > 0)
        {
            go = UnActivityText[0];
            UnActivityText.Remove(go);
        }
        else
        {
            go = Instantiate(Text);
            go.transform.SetParent(this.transform);
        }

        go.GetComponent<Text>().text = message;
        go.transform.localPosition = Vector3.one;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        go.transform.localPosition = startPos;
        go.transform.localScale = startScale;
        go.transform.DOLocalMove(endPos, time).OnComplete(new TweenCallback(() =>
        {
            UnActivityText.Add(go);
            go.SetActive(false);
        }));
        // The scale tween runs alongside the move for the same time; only the move tween carries
        // the pool-return callback.
        go.transform.DOScale(endScale, time);
    }

    /// <summary>
    /// 从start到end位置的移动容器的文本（有缩放和结束回调,变色，渐变）
    /// </summary>
    public void Show(string message, Vector3 startPos, Vector3 endPos, Vector3 startScale, Vector3 endScale, Color startColor, float endAplah, float time)
    {
        GameObject go;
        if (UnActivityText.Count > 0)
        {
            go = UnActivityText[0];
            UnActivityText.Remove(go);
        }
        else
        {
            go = Instantiate(Text);
            go.transform.SetParent(this.transform);
        }

        go.GetComponent<Text>().text = message;
        go.transform.localPosition = Vector3.one;
        go.transform.localScale = Vector3.one;

        // The alpha of startColor is where the fade begins; DOFade then tweens only the alpha to
        // endAplah over the same time as the move and scale. Example: a startColor alpha of 1 with
        // endAplah 0 fades the message out as it reaches endPos.
        go.GetComponent<Text>().color = startColor;
        go.SetActive(true);
        go.transform.localPosition = startPos;
        go.transform.localScale = startScale;
        go.transform.DOLocalMove(endPos, time).OnComplete(new TweenCallback(() =>
        {
            UnActivityText.Add(go);
            go.SetActive(false);
        }));
        go.transform.DOScale(endScale, time);

        go.GetComponent<Text>().DOFade(endAplah, time);
    }

    public void ShowSuper(float endTime)
    {
            // The scale tween toward one serves as the display timer; the image is disabled when
            // the tween completes after endTime seconds.
            Super.enabled = true;
            Super.transform.DOScale(Vector3.one, endTime).OnComplete(new TweenCallback(() =>
            {
                Super.enabled = false;
            }));
    }

    public void ShowDeep(float endTime)
    {
        // Same enable, scale and disable sequence as ShowSuper, applied to the Deep image.
        Deep.enabled = true;
        Deep.transform.DOScale(Vector3.one, endTime).OnComplete(new TweenCallback(() =>
        {
            Deep.enabled = false;
        }));
    }
    public void ShowNoEnd(float endTime)
    {
        // Same sequence again, applied to the NoEnd image.
        NoEnd.enabled = true;
        NoEnd.transform.DOScale(Vector3.one, endTime).OnComplete(new TweenCallback(() =>
        {
            NoEnd.enabled = false;
        }));
    }
    public void Showbear_icon(float endTime)
    {
        // Icons are shown by activating their GameObject instead of enabling an Image, and they
        // are deactivated again when the scale tween completes.
        bear_icon.gameObject.SetActive(true);
        bear_icon.transform.DOScale(Vector3.one, endTime).OnComplete(new TweenCallback(() =>
        {
            bear_icon.gameObject.SetActive(false);
        }));
    }

    public void Showfrog_icon(float endTime)
    {
        frog_icon.gameObject.SetActive(true);
        frog_icon.transform.DOScale(Vector3.one, endTime).OnComplete(new TweenCallback(() =>
        {
            frog_icon.gameObject.SetActive(false);
        }));
    }

    public void Showbigeye_icon(float endTime)
    {
        bigeye_icon.gameObject.SetActive(true);
        bigeye_icon.transform.DOScale(Vector3.one, endTime).OnComplete(new TweenCallback(() =>
        {
            bigeye_icon.gameObject.SetActive(false);
        }));
    }

    public void Showcat_icon(float endTime)
    {
        cat_icon.gameObject.SetActive(true);
        cat_icon.transform.DOScale(Vector3.one, endTime).OnComplete(new TweenCallback(() =>
        {
            cat_icon.gameObject.SetActive(false);
        }));
    }

    /// <summary>
    /// Same activate, scale and deactivate sequence as the other icon methods, applied to the felix
    /// icon.
    /// </summary>
    public void Showfelix_icon(float endTime)
    {
        felix_icon.gameObject.SetActive(true);
        felix_icon.transform.DOScale(Vector3.one, endTime).OnComplete(new TweenCallback(() =>
        {
            felix_icon.gameObject.SetActive(false);
        }));
    }
    #endregion

}
