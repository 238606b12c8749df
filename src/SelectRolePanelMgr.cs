/// <summary>
/// 选角界面
/// </summary>
public class SelectRolePanelMgr : UIPanelBase
{
    public static SelectRolePanelMgr instance;

    void Awake()
    {
        instance = this;
    }

    public static void SetOpenSelf()
    {
        // The panel is marked current before any gift popup opens, so the popup ends up after it
        // in the current list.
        SetOpenPanel(instance, UImgr.instance.uipanels.selectRolePanel);
        // 进入选角时开始自动弹礼包
        if (UImgr.instance.autoEnterPackagePanel)
        {
            instance.SetJudgeAutoEnterGiftPanel(UImgr.instance.tempGiftPanelPath);
        }
    }

    /// <param name="path">刚关闭的礼包面板</param>
    public bool SetJudgeAutoEnterGiftPanel(string path)
    {
        // Opens the next unshown package. With three configured paths, the fourth call returns
        // false.
        return ShowGiftBox.instance.SetOpenNextGiftPanel();
    }
}
