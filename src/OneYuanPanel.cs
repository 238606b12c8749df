/*
 * Shows a one-off gift purchase popup and runs the follow-up once it closes. SetOpenSelf registers
 * the panel with UImgr and stores a callback, and OnEnable picks which buy button layout to show.
 * A successful payment hides the panel, opens the reward panels and runs the stored callback once.
 */
using UnityEngine;

public class OneYuanPanel : UIPanelBase
{
    public static OneYuanPanel instance;
    //p成功购买后回调
    Callback_Void_Void actionAfterBuyGift;

    public GameObject buyObjStrict;
    public GameObject buyObjLoose;
    public GameObject priceText;
    void Awake()
    {
        instance = this;
    }

    private void OnEnable()
    {
        // Special users always get the strict layout; other users get the loose one, with its
        // price text, only when ShowBtUI reports isLooseUI.
        if (UImgr.instance.isSpecialUser)
        {
            GameHelper.SetActiveSafely(buyObjLoose, false);
            GameHelper.SetActiveSafely(buyObjStrict, true);
            GameHelper.SetActiveSafely(priceText, false);
        }
        else
        {
            if (ShowBtUI.instance.isLooseUI)
            {
                GameHelper.SetActiveSafely(buyObjLoose, true);
                GameHelper.SetActiveSafely(buyObjStrict, false);
                GameHelper.SetActiveSafely(priceText, true);
            }
            else
            {
                GameHelper.SetActiveSafely(buyObjLoose, false);
                GameHelper.SetActiveSafely(buyObjStrict, true);
                GameHelper.SetActiveSafely(priceText, false);
            }
        }
    }

    public static void SetOpenSelf(Callback_Void_Void cb)
    {
        if (instance == null)
        {
            GameObject onebuyyuanpanel = UImgr.SetOpenSelf(UImgr.instance.uipanels.oneYuanPanel);
            // The z offset of -500 is applied only when the panel is first created.
            onebuyyuanpanel.transform.localPosition = new Vector3(onebuyyuanpanel.transform.localPosition.x, onebuyyuanpanel.transform.localPosition.y, -500f);           
        }
        else
        {
            UImgr.SetShowPanel(instance.gameObject);
        }
        UImgr.instance.SetAddCurPanel ( instance.gameObject);
        UImgr.instance.SetAddEscAction(instance.SetExitSelf);
        // A new open replaces any callback left from an earlier open that ended without a
        // purchase.
        instance.actionAfterBuyGift = cb;
    }

    public void SetExitSelf()
    {
        GameHelper.SetActiveSafely(gameObject, false);
        if (SelectRolePanelMgr.instance != null &&SelectRolePanelMgr.instance.gameObject.activeSelf && UImgr.instance.autoEnterPackagePanel)
        {
            // When the next gift panel is not opened, the automatic chain stops and the shown list
            // is cleared so a later chain starts from scratch.
            if (SelectRolePanelMgr.instance.SetJudgeAutoEnterGiftPanel(UImgr.instance.tempGiftPanelPath))
            {     
                
            }
            else
            {
                UImgr.instance.autoEnterPackagePanel = false;
                ShowGiftBox.instance.hadShowGiftIndexs.Clear();
            }
        }
        else if (UImgr.isInFighting && GameManager.instance.Player.m_flags.isWin && SuccessPanel.instance != null)  //战斗胜利界面
        {
            if (SuccessPanel.instance.SetJudgeAutoEnterGiftPanel(UImgr.instance.tempGiftPanelPath))
            {

            }
            else
            {
                UImgr.instance.autoEnterPackagePanel = false;
                ShowGiftBox.instance.hadShowGiftIndexs.Clear();
            }
        }
    }
    public void SetBackFunc()
    {
        // During a fight the panel closes directly; elsewhere it goes through UImgr's Esc action,
        // which SetOpenSelf registered.
        if (UImgr.isInFighting)
        {
            SetExitSelf();
        }
        else
        {
            UImgr.instance.SetExecuteEscAction();
        }
    }

    /// <summary>
    /// 点击购买按钮
    /// </summary>
    public void SetBuyGift()
    {
        UImgr.instance.SetBuyThingPassSDK(506, 1, true, OnBuyGiftRusult);
    }
    void OnBuyGiftRusult(PayResult result, int param1, int payType)
    {
        // Only a successful result grants anything; a failure leaves the panel open.
        if (result.code == PayResultCode.PayResultSuccess)
        {
            SetDoSomethingAfterBuyGift();
        }
    }
    /// <summary>
    /// 成功购买后，以及创造角色后执行的方法通用
    /// </summary>
    public void SetDoSomethingAfterBuyGift()
    {
        SetBackFunc();

        GainThingPanel.SetOpenSelf(1, 80,false);
        GainThingPanel.SetOpenSelf(705, 20, false);
        if (actionAfterBuyGift != null)
        {
            actionAfterBuyGift();
            // Clearing the callback means a second call still grants items but does not rerun it.
            actionAfterBuyGift = null;
        }
    }
}
