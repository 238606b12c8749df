/// <summary>
/// 版号界面
/// </summary>
public class BanHaoPanel : UIPanelBase
{
    public static BanHaoPanel instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The first call creates the panel from its prefab; later calls re-show that copy and mark it
    /// current.
    /// </summary>
    public static void SetOpenSelf()
    {
        SetOpenPanel(instance, UImgr.instance.uipanels.banHaoPanel);
    }
}
