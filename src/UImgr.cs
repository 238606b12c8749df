/*
 * Central UI manager that survives scene loads: Awake keeps it across loads and publishes the
 * instance, and Start begins a fake load of the main scene. It keeps open panels in opening order
 * and back-key callbacks as a stack. Power is read from local saves, while page logs and purchases
 * are forwarded to the SDK.
 */
using UnityEngine;
using System.Collections.Generic;

public enum GuideIndex
{
    None,
}

public enum CurTypeOfPower
{
    None,
}

/// <summary>
/// UI根节点，跨场景保留；打开面板、返回键和支付都经过这里
/// </summary>
public class UImgr : MonoBehaviour
{
    public static UImgr instance;
    public static bool isInFighting = false;
    public UIPanels uipanels;

    public bool beHasShowBanHao = false;
    public bool isShowBanHao = false;
    public bool isFirstLoginGame = true;
    public bool canGetAward = true;
    public GuideIndex guideIndex = GuideIndex.None;
    public bool isDemo = false;
    public bool isSpecialUser = false;
    /// <summary>
    /// 进入选角时自动一个接一个弹出礼包
    /// </summary>
    public bool autoEnterPackagePanel = true;
    public string tempGiftPanelPath = string.Empty;
    public int oldTotalPower;
    public GameObject sceneManager;

    /// <summary>
    /// Panels that are open now, with the latest at the end; SetAddCurPanel keeps each at most
    /// once.
    /// </summary>
    private List<GameObject> curPanels = new List<GameObject>();
    private List<Callback_Void_Void> escActions = new List<Callback_Void_Void>();

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        instance = this;
    }

    void Start()
    {
        // 启动：先假加载主场景，结束后打开登录界面
        LoadingPanelMgr.isTrueLoading = false;
        LoadingPanelMgr.SetOpenSelf(ConstString.mainScene);
    }

    /// <summary>
    /// 在UI根节点下创建面板并显示
    /// </summary>
    public static GameObject SetOpenSelf(GameObject prefab)
    {
        // The copy is parented under this object, which survives scene loads, so open panels
        // survive them too.
        GameObject panel = Instantiate(prefab, instance.transform);
        SetShowPanel(panel);
        return panel;
    }

    public static void SetShowPanel(GameObject panel)
    {
        GameHelper.SetActiveSafely(panel, true);
    }

    public void SetAddCurPanel(GameObject panel)
    {
        // Removing first prevents duplicates and moves a re-added panel to the end: [A, B] plus A
        // gives [B, A].
        curPanels.Remove(panel);
        curPanels.Add(panel);
    }

    /// <summary>
    /// 打开一个面板时，收起其他当前面板
    /// </summary>
    public static void SetOpenOtherThings(UIPanelBase panel)
    {
        // The loop runs over a copy because the body removes from curPanels. The given panel stays
        // listed and visible; every other one is hidden and dropped.
        foreach (GameObject other in instance.curPanels.ToArray())
        {
            if (other != panel.gameObject)
            {
                GameHelper.SetActiveSafely(other, false);
                instance.curPanels.Remove(other);
            }
        }
    }

    public void SetAddEscAction(Callback_Void_Void action)
    {
        escActions.Add(action);
    }

    /// <summary>
    /// 返回键：执行并移除最后加入的返回操作
    /// </summary>
    public void SetExecuteEscAction()
    {
        if (escActions.Count > 0)
        {
            Callback_Void_Void action = escActions[escActions.Count - 1];
            // The action is popped before it runs, so an action that queues another back action or
            // presses back again does not find itself on top.
            escActions.RemoveAt(escActions.Count - 1);
            action();
        }
    }

    public int GetCurTotalPower(CurTypeOfPower type)
    {
        // The saved total power, or 0 if it was never saved.
        return LPlayerUtils.GetInt("totalPower", 0);
    }

    public void SetSendPageLog(bool isenter, string frompage, string topage, string extra)
    {
        LJoymeng.Instance.SendPageLog(isenter, frompage, topage, extra);
    }

    public void SetBuyThingPassSDK(int id, int count, bool isgift, PayCallback callback)
    {
        // The SDK reports the outcome through callback; nothing here waits for it.
        LPayment.Instance.paySDK.Pay(id, count, isgift, callback);
    }
}
