/// <summary>
/// 兑换码界面
/// </summary>
public class CDKPanel : UIPanelBase
{
    /// <summary>
    /// Set by Awake, so it stays null until the panel is first created from its prefab.
    /// </summary>
    public static CDKPanel instance;

    void Awake()
    {
        instance = this;
    }

    public static void SetOpenSelf()
    {
        SetOpenPanel(instance, UImgr.instance.uipanels.cdkPanel);
    }
}
