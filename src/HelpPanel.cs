/*
 * Opens the help panel and shows the given url string as its content text; instance stays null
 * until the first opening.
 */
using UnityEngine.UI;

/// <summary>
/// 帮助界面
/// </summary>
public class HelpPanel : UIPanelBase
{
    public static HelpPanel instance;
    public Text contentText;

    void Awake()
    {
        instance = this;
    }

    public static void SetOpenSelf(string url)
    {
        SetOpenPanel(instance, UImgr.instance.uipanels.helpPanel);
        instance.contentText.text = url;
    }
}
