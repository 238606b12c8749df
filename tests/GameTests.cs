/*
 * Exercises the game through the same entry points the program uses. The constructor resets the
 * engine's objects, the saved prefs, the fighting flag and the payment answer, sends console
 * output to a buffer and builds the scene. Each test then moves simulated time with
 * Engine.Advance, issues text commands through Press, and checks panel singletons and the captured
 * output. Parallel runs are turned off because all of this is static state that every test
 * rebuilds.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as the program does: the example's scene, UImgr's start and the frame loop.</summary>
public class GameTests
{
    /// <summary>
    /// Collects every console line for the whole test, including the "[Sound] plays once" and "Open
    /// URL" lines that later assertions search for.
    /// </summary>
    readonly StringWriter printed = new StringWriter();

    /// <summary>
    /// Without Engine.Clear and PlayerPrefs.DeleteAll, objects and saved settings from the previous
    /// test (declaration agreed, music off, dayIndex) would leak into this one. The failed payment
    /// answer means only tests that set success see a paid gift.
    /// </summary>
    public GameTests()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        UImgr.isInFighting = false;
        LPayment.Instance.paySDK.answer = PayResultCode.PayResultFailed;
        System.Console.SetOut(printed);
        Program.BuildScene();
    }

    static LoginPanelMgr Login => LoginPanelMgr.instance;
    static GameObject Gift => OneYuanPanel.instance.gameObject;

    /// <summary>
    /// The check covers the whole buffer, so an "error" printed by any earlier step also fails at
    /// this press.
    /// </summary>
    void Press(string command)
    {
        Program.Execute(command);
        Assert.DoesNotContain("error", printed.ToString());
    }

    /// <summary>
    /// TimedLoadOpensLoginScreen shows that the loading panel is still up at 1.9 s and gone by 2.1
    /// s, so 2.2 s is past the timed load.
    /// </summary>
    static void ToLogin() { Engine.Advance(2.2f); }

    /// <summary>
    /// PlayerPrefs are not cleared here, so this checks that values saved before the restart are
    /// read again at start.
    /// </summary>
    static void Restart()
    {
        Engine.Clear();
        Program.BuildScene();
        ToLogin();
    }

    [Fact]
    public void TimedLoadOpensLoginScreen()
    {
        // At 1.9 s the loading panel exists and no login panel does; 0.2 s later (2.1 s in all)
        // the loading panel is gone and login is active.
        Engine.Advance(1.9f);
        Assert.True(LoadingPanelMgr.instance != null && Login == null);
        Engine.Advance(0.2f);
        Assert.True(LoadingPanelMgr.instance == null);
        Assert.True(Login.gameObject.activeInHierarchy);
        Assert.True(LoadingPanelMgr.isTrueLoading);
    }

    [Fact]
    public void SceneLoadStepsTheBarToFullAndRunsTheCallbackOnce()
    {
        ToLogin();
        int calls = 0;
        LoadingPanelMgr.loadingCallBack = () => calls++;
        // With time scale zero, a load loop that waited on scaled time would never return. Running
        // Press on a task with a 5 second limit turns that hang into a failure instead of a
        // blocked run.
        Time.timeScale = 0f;
        Assert.True(System.Threading.Tasks.Task.Run(() => Press("LoadingPanelMgr.SetOpenSelf Fight")).Wait(5000), "the load loop never yields a frame");
        LoadingPanelMgr first = LoadingPanelMgr.instance;
        var steps = new List<int>();
        // Each frame reads the percentage from the second word of the progress text (for example
        // "x 40%" gives 40). The loop stops once the panel is gone, with 100 frames as the cap.
        for (int i = 0; i < 100 && LoadingPanelMgr.instance != null; i++)
        {
            steps.Add(int.Parse(first.schduleText.text.Split(' ')[1].TrimEnd('%')));
            Engine.Advance(Engine.frameTime);
        }
        Assert.True(LoadingPanelMgr.instance == null);
        Assert.All(steps, s => Assert.Equal(0, s % first.loadSpeed));
        Assert.Equal(steps.OrderBy(s => s), steps);
        Assert.Equal(100, steps.Last());
        Assert.Equal(600f, first.schduleImage.rect.width);
        Assert.Contains("Scene 'Fight' loaded", printed.ToString());
        // The callback runs exactly once and is then cleared, so the second load below cannot run
        // it again.
        Assert.Equal(1, calls);
        Assert.Null(LoadingPanelMgr.loadingCallBack);
        Assert.Equal(1f, Time.timeScale);

        // A second load builds a new panel that closes within 2 s and leaves the call count at 1.
        Press("LoadingPanelMgr.SetOpenSelf Fight");
        Assert.NotSame(first, LoadingPanelMgr.instance);
        Engine.Advance(2f);
        Assert.True(LoadingPanelMgr.instance == null);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void LoginScreenShowsUserDeclarationStartButtonAndFirstLoginPopup()
    {
        ToLogin();
        Assert.Equal("用户编号:10001", Login.userIdText.text);
        Assert.True(Login.DeclareGo.activeSelf);
        Assert.False(Login.btnStartGame.activeSelf);
        Assert.False(UImgr.instance.sceneManager.activeSelf);
        Assert.Contains("[Sound] plays once ui23", printed.ToString());
        // The start button shows only after a further 1.5 s, centred at x 0 to two decimals.
        Engine.Advance(1.5f);
        Assert.True(Login.btnStartGame.activeSelf);
        Assert.Equal(0f, Login.btnStartGame.transform.localPosition.x, 2);
        Assert.True(SevenDaysAwardPanel.instance.gameObject.activeSelf);
    }

    [Fact]
    public void AgreedDeclarationStaysHidden()
    {
        ToLogin();
        // The agreement is saved, so after the restart the declaration stays hidden.
        Press("LoginPanelMgr.BtnOfAgreeDeclare");
        Assert.False(Login.DeclareGo.activeSelf);
        Restart();
        Assert.False(Login.DeclareGo.activeSelf);
    }

    [Fact]
    public void LicencePopupShowsOnceInsteadOfTheSevenDayPanel()
    {
        // Set before the login screen opens so that it reads the flag. Hiding and showing the
        // login panel again later does not bring the licence popup back.
        UImgr.instance.isShowBanHao = true;
        ToLogin();
        Engine.Advance(1.5f);
        Assert.True(BanHaoPanel.instance.gameObject.activeSelf);
        Assert.True(SevenDaysAwardPanel.instance == null);
        BanHaoPanel.instance.gameObject.SetActive(false);
        Login.gameObject.SetActive(false);
        Login.gameObject.SetActive(true);
        Engine.Advance(1.5f);
        Assert.False(BanHaoPanel.instance.gameObject.activeSelf);
    }

    [Fact]
    public void StartGameNeedsTheTermsToggle()
    {
        ToLogin();
        // Without the terms toggle, the first press only shows the info popup and login stays
        // open. After "toggle selectToggle" the same press switches to role selection.
        Press("LoginPanelMgr.SetToSelectRolePanel");
        Assert.True(Login.Info.activeSelf);
        Assert.True(Login.gameObject.activeSelf);
        Press("toggle selectToggle");
        Press("LoginPanelMgr.SetToSelectRolePanel");
        Assert.False(Login.gameObject.activeSelf);
        Assert.True(SelectRolePanelMgr.instance.gameObject.activeSelf);
        Assert.Contains("[BGM] plays ui0", printed.ToString());
        Assert.Contains("page log: homePage -> selectRolePanel", printed.ToString());
    }

    [Fact]
    public void ExitGameQuits()
    {
        ToLogin();
        Press("LoginPanelMgr.SetExitGame");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void SevenDayButtonOpensThePanelAndHidesFromDaySeven()
    {
        // When it is not the first login, there is no automatic seven-day popup, but the button is
        // shown. Saving dayIndex 7 and restarting hides the button.
        UImgr.instance.isFirstLoginGame = false;
        ToLogin();
        Engine.Advance(1.5f);
        Assert.True(SevenDaysAwardPanel.instance == null);
        Assert.True(Login.sevenDayBtn.activeSelf);
        Press("LoginPanelMgr.SetToSevenDayAwardPanel");
        Assert.True(SevenDaysAwardPanel.instance.gameObject.activeSelf);
        LPlayerUtils.Save("dayIndex", 7);
        Restart();
        Assert.False(Login.sevenDayBtn.activeSelf);
    }

    [Fact]
    public void ChannelLoginsAndProtocolPages()
    {
        ToLogin();
        Press("LoginPanelMgr.Set360LoginFunc");
        Assert.False(Login.btn360Login.activeSelf);
        Press("LoginPanelMgr.SetAnZhiLoginFunc");
        Assert.False(Login.btnAnZhiLogin.activeSelf);
        Press("LoginPanelMgr.BtnOfProtocol1");
        Press("LoginPanelMgr.BtnOfProtocol2");
        Assert.Contains("Open URL: http://localhost/agreement", printed.ToString());
        Assert.Contains("Open URL: http://localhost/privacy", printed.ToString());
    }

    [Fact]
    public void SettingsMenuOpensClosesAndSnapsShutWhenShownAgain()
    {
        ToLogin();
        Transform menu = Login.btnMenu.transform;
        Press("MenuFunc.SetBtnMenuFunc");
        Engine.Advance(0.3f);
        // Open, child i sits at x (i+1)*65 (the third child at 195) with scale 1 after 0.3 s.
        // Closed, every scale is 0. Opening and then re-enabling the login panel snaps the menu
        // shut with all x at 0, without advancing time.
        for (int i = 0; i < menu.childCount; i++)
        {
            Assert.Equal((i + 1) * 65f, menu.GetChild(i).localPosition.x, 1);
            Assert.Equal(1f, menu.GetChild(i).localScale.x);
        }
        Press("MenuFunc.SetBtnMenuFunc");
        Engine.Advance(0.3f);
        Assert.All(Enumerable.Range(0, menu.childCount), i => Assert.Equal(0f, menu.GetChild(i).localScale.x));
        Press("MenuFunc.SetBtnMenuFunc");
        Login.gameObject.SetActive(false);
        Login.gameObject.SetActive(true);
        Assert.True(menu.GetComponent<MenuFunc>().btnMenuIsClose);
        Assert.All(Enumerable.Range(0, menu.childCount), i => Assert.Equal(0f, menu.GetChild(i).localPosition.x));
    }

    [Fact]
    public void MusicSwitchIsKeptAndAppliedAtStart()
    {
        ToLogin();
        // Muting sets the first audio source to volume 0 and swaps the sprite. The restart keeps
        // the setting, and a second press brings the volume back to 1.
        Press("MenuFunc.SetAudioFunc");
        Assert.Equal(0f, MusicMgr.instance.audioSource[0].volume);
        Assert.Equal("closeaudio", Login.btnMenu.GetComponent<MenuFunc>().audioImg.sprite.name);
        Restart();
        Assert.Equal(0f, MusicMgr.instance.audioSource[0].volume);
        Press("MenuFunc.SetAudioFunc");
        Assert.Equal(1f, MusicMgr.instance.audioSource[0].volume);
    }

    [Fact]
    public void SoundOffSkipsOneShots()
    {
        // Sound saved as off before login, so the "ui23" one-shot played at login is never
        // printed.
        LPlayerUtils.Save("isSoundOpen", 0);
        ToLogin();
        Assert.DoesNotContain("ui23", printed.ToString());
    }

    [Fact]
    public void MenuButtonsOpenTheirPages()
    {
        ToLogin();
        Assert.True(Login.btnMenu.GetComponent<MenuFunc>().moreGameObj.activeSelf);
        // Help shows its URL text, About copies the SDK's GetAbout text, and Activity shows a red
        // message.
        Press("MenuFunc.SetHelp");
        Assert.Equal("http://localhost/help", HelpPanel.instance.contentText.text);
        Press("MenuFunc.SetAbout");
        Assert.Equal(LPayment.Instance.paySDK.GetAbout(), AboutPanel.instance.contentText.text);
        Press("MenuFunc.SetCDK");
        Assert.True(CDKPanel.instance.gameObject.activeSelf);
        Press("MenuFunc.SetMoreGame");
        Press("MenuFunc.SetMailbox");
        Assert.Contains("[SDK] more games page", printed.ToString());
        Assert.Contains("[SDK] mail dialog: normal", printed.ToString());
        Press("MenuFunc.SetActivity");
        Assert.Equal("活动暂未开放", MessageController.instance.messageText.text);
        Assert.Equal(Color.red, MessageController.instance.messageText.color);
    }

    [Fact]
    public void CounterSettlesEachDigitAndShowsAccountDataOnce()
    {
        // Runs without logging in. The counter is driven for at most 200 frames until the account
        // data shows. Once hidden, it stays hidden over 2 s, so it is shown once. Digit 0 then
        // ends hidden and digits 1 to 7 end at y 450.
        NumberController counter = SuccessPanel.instance.GetComponent<NumberController>();
        GameObject account = SuccessPanel.instance.accountData;
        Press("NumberController.SetTestFunc");
        for (int i = 0; i < 200 && !account.activeSelf; i++) Engine.Advance(Engine.frameTime);
        Assert.True(account.activeSelf);
        account.SetActive(false);
        Engine.Advance(2f);
        Assert.False(account.activeSelf);
        Assert.Equal(1f, counter.numberPanel.transform.localScale.x, 2);
        Assert.False(counter.numberObjs[0].activeSelf);
        for (int i = 1; i < 8; i++)
        {
            Assert.True(counter.numberObjs[i].activeSelf);
            Assert.Equal(450f, counter.numberParents[i].localPosition.y, 1);
        }

        // A target of 0 still shows the account data and keeps the last digit slot visible.
        Press("NumberController.SetTargetNumber 0");
        Engine.Advance(1f);
        Assert.True(account.activeSelf);
        Assert.True(counter.numberObjs[7].activeSelf);
        Press("NumberController.SetTargetNumber 42");
        Engine.Advance(1f);
        Assert.Equal(1f, counter.numberPanel.transform.localScale.x, 2);
    }

    [Fact]
    public void PressTriggerFiresOnPointerDown()
    {
        // Pointer down starts the counter at once: digit 1 is active without advancing time.
        Press("OnPressEventTrigger.OnPointerDown");
        Assert.True(SuccessPanel.instance.GetComponent<NumberController>().numberObjs[1].activeSelf);
    }

    [Fact]
    public void GiftLayoutFollowsUserAndUiSetting()
    {
        ToLogin();
        // The loose UI with a normal user shows the loose buy object and the price. The strict UI,
        // or a special user, shows the strict object and hides the price.
        Press("OneYuanPanel.SetOpenSelf");
        OneYuanPanel panel = OneYuanPanel.instance;
        Assert.True(panel.buyObjLoose.activeSelf && panel.priceText.activeSelf && !panel.buyObjStrict.activeSelf);
        Press("OneYuanPanel.SetBackFunc");
        ShowBtUI.instance.isLooseUI = false;
        Press("OneYuanPanel.SetOpenSelf");
        Assert.True(!panel.buyObjLoose.activeSelf && !panel.priceText.activeSelf && panel.buyObjStrict.activeSelf);
        Press("OneYuanPanel.SetBackFunc");
        ShowBtUI.instance.isLooseUI = true;
        UImgr.instance.isSpecialUser = true;
        Press("OneYuanPanel.SetOpenSelf");
        Assert.True(!panel.buyObjLoose.activeSelf && !panel.priceText.activeSelf && panel.buyObjStrict.activeSelf);
    }

    [Fact]
    public void GiftBuyUnpaidChangesNothingAndPaidRewardsOnce()
    {
        ToLogin();
        int calls = 0;
        // After a failed payment the panel stays open and no reward panel exists. After a
        // successful payment the panel closes, two reward panels appear under UImgr, and the
        // callback runs once. Calling SetDoSomethingAfterBuyGift again does not run it a second
        // time.
        OneYuanPanel.SetOpenSelf(() => calls++);
        Press("OneYuanPanel.SetBuyGift");
        Assert.Contains("PayResultFailed", printed.ToString());
        Assert.True(Gift.activeSelf);
        Assert.True(UnityEngine.Object.FindObjectOfType(typeof(GainThingPanel)) == null);

        LPayment.Instance.paySDK.answer = PayResultCode.PayResultSuccess;
        Press("OneYuanPanel.SetBuyGift");
        Assert.False(Gift.activeSelf);
        Transform ui = UImgr.instance.transform;
        IEnumerable<string> rewards = Enumerable.Range(0, ui.childCount).Select(i => ui.GetChild(i).GetComponent<GainThingPanel>())
            .Where(p => p != null).Select(p => p.thingText.text);
        Assert.Equal(new[] { "1 x80", "705 x20" }, rewards);
        Assert.Equal(1, calls);
        OneYuanPanel.instance.SetDoSomethingAfterBuyGift();
        Assert.Equal(1, calls);
    }

    [Fact]
    public void GiftBackUsesTheEscapeActionOutsideAFightAndClosesInOne()
    {
        ToLogin();
        int other = 0;
        Press("OneYuanPanel.SetOpenSelf");
        // Outside a fight, the first back press runs the queued escape action and leaves the gift
        // open; the second closes it without running the action. During a fight, back closes at
        // once and the action is not run.
        UImgr.instance.SetAddEscAction(() => other++);
        Press("OneYuanPanel.SetBackFunc");
        Assert.Equal(1, other);
        Assert.True(Gift.activeSelf);
        Press("OneYuanPanel.SetBackFunc");
        Assert.Equal(1, other);
        Assert.False(Gift.activeSelf);
        Press("OneYuanPanel.SetOpenSelf");
        UImgr.isInFighting = true;
        UImgr.instance.SetAddEscAction(() => other++);
        Press("OneYuanPanel.SetBackFunc");
        Assert.Equal(1, other);
        Assert.False(Gift.activeSelf);
    }

    [Fact]
    public void GiftChainGoesOnThenEnds()
    {
        ToLogin();
        // Entering role selection opens the gift chain. The first back press shows the next gift
        // and records indices 0 and 1. The second closes the chain, clears the indices and leaves
        // autoEnterPackagePanel false.
        Press("toggle selectToggle");
        Press("LoginPanelMgr.SetToSelectRolePanel");
        Assert.True(Gift.activeSelf);
        Press("OneYuanPanel.SetBackFunc");
        Assert.True(Gift.activeSelf);
        Assert.Equal(new[] { 0, 1 }, ShowGiftBox.instance.hadShowGiftIndexs);
        Press("OneYuanPanel.SetBackFunc");
        Assert.False(Gift.activeSelf);
        Assert.False(UImgr.instance.autoEnterPackagePanel);
        Assert.Empty(ShowGiftBox.instance.hadShowGiftIndexs);
    }

    [Fact]
    public void GiftChainGoesOnAfterAWonFight()
    {
        ToLogin();
        // During a fight the chain still goes on when the player has won, recording only index 0.
        UImgr.isInFighting = true;
        GameManager.instance.Player.m_flags.isWin = true;
        Press("OneYuanPanel.SetOpenSelf");
        Press("OneYuanPanel.SetBackFunc");
        Assert.True(Gift.activeSelf);
        Assert.Equal(new[] { 0 }, ShowGiftBox.instance.hadShowGiftIndexs);
    }
}
