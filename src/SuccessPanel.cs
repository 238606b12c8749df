/*
 * Victory screen: SetShowAccountData reveals the settlement block, and the gift check asks
 * ShowGiftBox to open the next unshown package.
 */
using UnityEngine;

/// <summary>
/// 战斗胜利界面，数字滚动完显示结算数据
/// </summary>
public class SuccessPanel : UIPanelBase
{
    public static SuccessPanel instance;
    public GameObject accountData;

    void Awake()
    {
        instance = this;
    }

    public void SetShowAccountData()
    {
        GameHelper.SetActiveSafely(accountData, true);
    }

    /// <param name="path">刚关闭的礼包面板</param>
    public bool SetJudgeAutoEnterGiftPanel(string path)
    {
        return ShowGiftBox.instance.SetOpenNextGiftPanel();
    }
}
