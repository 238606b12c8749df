/*
 * Opens the about panel and puts the given text into it. On the first opening, instance is set by
 * the copy's Awake before the text line runs.
 */
using UnityEngine.UI;

/// <summary>
/// 关于界面
/// </summary>
public class AboutPanel : UIPanelBase
{
    public static AboutPanel instance;
    public Text contentText;

    void Awake()
    {
        instance = this;
    }

    public static void SetOpenSelf(string text)
    {
        SetOpenPanel(instance, UImgr.instance.uipanels.aboutPanel);
        instance.contentText.text = text;
    }
}
