/*
 * Wraps one GameObject. Its Transform and RectTransform are cached at construction, while Img,
 * Text, Tmp and Tog call GetComponent on every read. Helpers add button and toggle listeners and
 * set sprites.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 一个节点和它常用的组件
/// </summary>
public class UIUtilData
{
    public GameObject Go { get; private set; }
    public Transform Trans { get; private set; }
    public RectTransform RectTrans { get; private set; }

    public Image Img { get { return Go.GetComponent<Image>(); } }
    public Text Text { get { return Go.GetComponent<Text>(); } }
    public TextMeshProUGUI Tmp { get { return Go.GetComponent<TextMeshProUGUI>(); } }
    public Toggle Tog { get { return Go.GetComponent<Toggle>(); } }

    public UIUtilData(GameObject go)
    {
        Go = go;
        Trans = go.transform;
        // This is null for an object that has no RectTransform.
        RectTrans = go.GetComponent<RectTransform>();
    }

    public void SetActive(bool state)
    {
        Go.SetActive(state);
    }

    /// <summary>
    /// 按钮点击监听
    /// </summary>
    public void AddListener(UnityAction action)
    {
        // Listeners accumulate, so calling this twice with the same action adds it twice. An
        // object without a Button throws here.
        Go.GetComponent<Button>().onClick.AddListener(action);
    }

    /// <summary>
    /// Toggle切换监听
    /// </summary>
    public void AddTogListener(UnityAction<bool> action)
    {
        Tog.onValueChanged.AddListener(action);
    }

    public void SetSprite(Sprite sprite, bool setNativeSize = false)
    {
        // With setNativeSize, the RectTransform is resized to the sprite's own pixel size.
        Img.sprite = sprite;
        if (setNativeSize)
        {
            Img.SetNativeSize();
        }
    }
}
