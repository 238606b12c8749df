/// <summary>
/// 七日奖励界面
/// </summary>
public class SevenDaysAwardPanel : UIPanelBase
{
    public static SevenDaysAwardPanel instance;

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
        SetOpenPanel(instance, UImgr.instance.uipanels.sevenDaysAwardPanel);
    }
}
