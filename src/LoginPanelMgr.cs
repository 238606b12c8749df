/*
 * Runs the title screen: it shows the start button after a delay, schedules at most one automatic
 * popup, plays the title music and gates role selection behind an agreement toggle. OnEnable
 * restarts the delayed coroutines on every show, while Awake and Start run once per panel object.
 * The start button hides this panel and opens the role selection panel. Each login button hands
 * off to the SDK and hides itself when the login listener reports success.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class LoginPanelMgr : UIPanelBase {

    public static LoginPanelMgr instance;
    public  GameObject  btnStartGame;
	public  GameObject  sevenDayBtn;
	public GameObject btnMenu;
    public GameObject openPanelEffect;
    private Vector3 btnStartGameOriginPos;
    public Text userIdText;
	public GameObject btn360Login;
    public GameObject btnAnZhiLogin;
    public Toggle selectToggle;
    public GameObject Info;
    public GameObject DeclareGo;
    private void Awake() {
        instance = this;
        // The start button's resting position is cached so each show can reset it before sliding
        // it in.
        btnStartGameOriginPos = btnStartGame.transform.localPosition;
        userIdText.text ="用户编号:"+ LJoymeng.Instance.UID;
        // The statement stays visible until BtnOfAgreeDeclare stores 1 under this key.
        if (PlayerPrefs.GetInt("isDeclareGo", 0) == 0)
        {
            DeclareGo.SetActive(true);
        }
        else
        {
            DeclareGo.SetActive(false);
        }
    }
    private void Start()
    {
        ShowGiftBox.instance.GetPackageParams();
        ShowBtUI.instance.GetShowBtUIParam();
        SetJudge360Channel();
        SetJudgeAnZhiChannel();
    }

    private void  OnEnable() {
        Info.SetActive(false);
		// Stopping by name first keeps repeated enables from stacking a second delayed animation;
		// this works only because the coroutine is also started by name.
		StopCoroutine ("SetDelayShowBtnStartGame");
		StartCoroutine ("SetDelayShowBtnStartGame");
        MusicMgr.instance.audioSource[0].Stop();

        // Else-if means at most one of the two popups is scheduled per show, and each flag is
        // flipped before scheduling so its popup appears only once.
        if (!UImgr.instance.beHasShowBanHao && UImgr.instance.isShowBanHao)
        {
            UImgr.instance.beHasShowBanHao = true;
            StartCoroutine(SetDelayShowBanHaoPanel());
        }
        else if (UImgr.instance.isFirstLoginGame && UImgr.instance.canGetAward && UImgr.instance.guideIndex == GuideIndex.None)
        {
            UImgr.instance.isFirstLoginGame = false;
            StartCoroutine(SetDelayShowSevenDayPanel());
        }
        if (!UImgr.instance.isDemo)
        {
            SetAdjustSevenDayBtn();
        }

        MusicMgr.instance.audioSource[1].Stop();
        MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[23],MusicType.Sound);
        GameHelper.SetActiveSafely(AllRoleMgr.instance.gameObject,false);
        GameHelper.SetActiveSafely(openPanelEffect,false);
        StopCoroutine("SetDelayShowEffect");
        StartCoroutine("SetDelayShowEffect");

        // The Managers object is looked up and hidden only on the first show; later shows use the
        // cached reference.
        if (UImgr.instance.sceneManager == null) {
            UImgr.instance.sceneManager = GameObject.Find("Managers");
            GameHelper.SetActiveSafely(UImgr.instance.sceneManager, false);
        }
    }

    public static void SetOpenSelf() {
        if (instance == null)
        {
            UImgr.SetOpenSelf(UImgr.instance.uipanels.loginPanel);
        }
        else {
            UImgr.SetShowPanel(instance.gameObject);
        }
        // instance is read here after opening, so the created panel's Awake must already have set
        // it.
        UImgr.instance.SetAddCurPanel(instance.gameObject);
        UImgr.SetOpenOtherThings(instance);
    }

    IEnumerator SetDelayShowBtnStartGame() {
        yield return new WaitForSeconds(1f);
        GameHelper.SetActiveSafely(btnStartGame,true);
        btnStartGame.transform.localPosition = btnStartGameOriginPos;
        // The button is put back at its origin and then slides 400 units left over 0.3 seconds.
        btnStartGame.transform.DOLocalMoveX(btnStartGameOriginPos.x - 400f,0.3f);
    }

    /// <summary>
    /// 点击后进入选角界面
    /// </summary>
    public void SetToSelectRolePanel() {
        // Nothing proceeds until the agreement toggle is on; otherwise only the Info prompt is
        // shown.
        if (!selectToggle.isOn)
        {
            Info.SetActive(true);
        }
        else
        {
            ShowBtUI.instance.SetIsSpecialUser();
            UImgr.instance.SetSendPageLog(true, ConstString.homePage, ConstString.selectRolePanel, string.Empty);
            GameHelper.SetActiveSafely(btnStartGame, false);
            UImgr.instance.oldTotalPower = UImgr.instance.GetCurTotalPower(CurTypeOfPower.None);
            MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[1], MusicType.Sound);
            SetExitSelf();
            MusicMgr.instance.SetPlayMusic(MusicMgr.instance.audioClipsUI[0],MusicType.BGM,false);
            SelectRolePanelMgr.SetOpenSelf();
        }
    }

    /// <summary>
    /// 隐藏登录界面
    /// </summary>
    public void SetExitSelf() {
        GameHelper.SetActiveSafely(instance.gameObject,false);
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public void SetExitGame() {
        LSDKManager.Instance.sdkInstance.ExitGame();
    }


    public void SetToSevenDayAwardPanel()
    {
        SevenDaysAwardPanel.SetOpenSelf();
    }

	public void SetAdjustSevenDayBtn()
	{
		int tempDaysIndex = LPlayerUtils.GetInt("dayIndex",0);
        // Day indices 0 through 6 keep the button shown, and an index of 7 or more hides it. A
        // missing value reads as 0, so the button shows.
        if (tempDaysIndex>6)
        {
            GameHelper.SetActiveSafely(sevenDayBtn, false);
        }
        else
        {
            GameHelper.SetActiveSafely(sevenDayBtn, true);
        }
    }

    IEnumerator SetDelayShowEffect()
    {
        yield return new WaitForSeconds(1f);
        GameHelper.SetActiveSafely(openPanelEffect,true);
    }
    IEnumerator SetDelayShowBanHaoPanel()
    {
        yield return new WaitForSeconds(1f);
        BanHaoPanel.SetOpenSelf();
    }
    IEnumerator SetDelayShowSevenDayPanel()
    {
        yield return new WaitForSeconds(1f);
        SevenDaysAwardPanel.SetOpenSelf();
    }
    
    private void SetJudge360Channel()
    {
    }

    /// <summary>
    /// 界面上按下的登录
    /// </summary>
    public void Set360LoginFunc()
    {
        // Removed before it is added, so repeated presses keep one handler.
        LJoymeng.OnChannelLoginListener -= Set360LoginSuccess;
        // The handler stays subscribed after the login, and on success it only hides this button.
        LJoymeng.OnChannelLoginListener += Set360LoginSuccess;
        LSDKManager.Instance.sdkInstance.Login();
    }


    private void Set360LoginSuccess(bool issuccess)
    {
        if (issuccess)
        {
            GameHelper.SetActiveSafely(btn360Login,false);
        }
    }

    private void SetJudgeAnZhiChannel()
    {
    }

    /// <summary>
    /// 界面上按下的登录
    /// </summary>
    public void SetAnZhiLoginFunc()
    {
      
       // Removing the handler before adding it keeps one handler however often the button is
       // pressed, as with the other login button.
       LJoymeng.OnChannelLoginListener -= SetAnZhiLoginSuccess;
       LJoymeng.OnChannelLoginListener += SetAnZhiLoginSuccess;
       LSDKManager.Instance.sdkInstance.Login();
    }


    private void SetAnZhiLoginSuccess(bool issuccess)
    {    
        if (issuccess)
        {
            GameHelper.SetActiveSafely(btnAnZhiLogin, false);
        }
    }
    //声明条款同意按钮功能
    public void BtnOfAgreeDeclare()
    {
        // Saving 1 makes Awake hide the statement on every later launch.
        PlayerPrefs.SetInt("isDeclareGo", 1);
        DeclareGo.SetActive(false);
    }
    //隐私政策用户协议
    public void BtnOfProtocol1()
    {

        Debug.Log("1");
        UserAgent.UserJumpAPI.jumpUserServerPage();
    }
    //隐私政策用户协议
    public void BtnOfProtocol2()
    {
        Debug.Log("2");
        UserAgent.UserJumpAPI.jumpUserprivacyPage();
    }

}
