/*
 * Shows a loading screen with a random tip and picture, and a progress bar while a scene loads,
 * then destroys itself. SetOpenSelf stores the target scene before showing the panel, and OnEnable
 * starts one of two coroutines. SetToNextScene follows the real load progress through
 * SetLoadScene. SetLoadBuffer fills the bar over a fixed time and then opens the login panel. The
 * static isTrueLoading flag picks the path, and the timed path sets it back to true.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingPanelMgr : UIPanelBase {

    public static LoadingPanelMgr instance;
    private static string nextSceneName;
    public static Callback_Void_Void loadingCallBack;
    public Text schduleText;
    public RectTransform schduleImage;
    private float originSchduleWidth;
    public  Text   loadingTip;
    public  Image  loadingImg;
    public  string[] tips;
    public string[] imgNames;
    public static bool   isTrueLoading=true;
    public  float  bufferTime  =2f;
    public  int    loadSpeed   =5;
    private void Awake() {
        instance = this;
        // The full bar width is cached so each update can scale it; for example, a 400-wide bar at
        // 35% is set to 140.
        originSchduleWidth = schduleImage.rect.width;
    }

    private void OnEnable() {
        // One index selects both the tip and the picture, so tips must not be empty, and a
        // non-empty imgNames needs an entry at every index of tips.
        int tempindex = UnityEngine.Random.Range(0, tips.Length);
        loadingTip.text = tips[tempindex];
        if (imgNames.Length > 0) {
            GameHelper.SetSprite(loadingImg, imgNames[tempindex]);
        }
        if (isTrueLoading) {
            StartCoroutine(SetToNextScene());
        } else {
            StartCoroutine(SetLoadBuffer());
        }
    }

    public static void SetOpenSelf(string scenename) {
        // This is stored before the panel is shown, because OnEnable reads it as soon as the panel
        // becomes active.
        nextSceneName = scenename;
        if (instance == null) {
            UImgr.SetOpenSelf(UImgr.instance.uipanels.loadingPanel);
        } else {
            UImgr.SetShowPanel(instance.gameObject);
        }
    }

    public void SetExitSelf() {
        // Destroying the object makes instance compare equal to null, so the next SetOpenSelf
        // builds a fresh panel.
        Destroy(instance.gameObject);

    }

    public IEnumerator SetToNextScene() {
        yield return StartCoroutine(SetLoadScene(nextSceneName));
        if (Time.timeScale != 0) {
            // WaitForSeconds runs on scaled time and would never finish while the game is paused,
            // so the pause is skipped then.
            yield return new WaitForSeconds(1f);
        }
        SetExitSelf();
        if (loadingCallBack != null) {
            loadingCallBack();
            loadingCallBack = null;
        }
        if (Time.timeScale != 1) {
            Time.timeScale = 1f;
        }
    }




    public IEnumerator SetLoadScene(string scenename) {
        int displayprogress = 0;
        float percent = 0f;

        AsyncOperation asyncoperation = Application.LoadLevelAsync(scenename);
        // With activation held back, progress stops at 0.9, which is why the next loop ends there.
        asyncoperation.allowSceneActivation = false;

        while (asyncoperation.progress < 0.9f) {
            int tempprogress = (int)(asyncoperation.progress * 100);
            while (displayprogress < tempprogress) {
                // The shown value climbs in loadSpeed steps, one per frame, and can pass the real
                // value: with loadSpeed 5 and progress 0.42, it runs up to 45.
                displayprogress += loadSpeed;
                schduleText.text = "加载中 " + displayprogress.ToString() + "%";
                percent = displayprogress / 100f;
                schduleImage.sizeDelta = new Vector2(percent * originSchduleWidth, schduleImage.rect.height);
                yield return new WaitForEndOfFrame();
            }
            // Once the bar has caught up, a frame must pass before the load reports more progress.
            yield return new WaitForEndOfFrame();
        }
        while (displayprogress < 100) {
            displayprogress += loadSpeed;
            schduleText.text = "加载中 " + displayprogress.ToString() + "%";
            percent = displayprogress / 100f;
            schduleImage.sizeDelta = new Vector2(percent * originSchduleWidth, schduleImage.rect.height);
            yield return new WaitForEndOfFrame();
        }

        asyncoperation.allowSceneActivation = true;
        yield return asyncoperation;
    }

    public IEnumerator SetLoadBuffer() {
        AsyncOperation asyncoperation = Application.LoadLevelAsync(nextSceneName);
        int displayprogress = 0;
        float buffertimer = 0f;
        float percent = 0f;
        while (buffertimer < bufferTime) {
            buffertimer += Time.deltaTime;
            displayprogress = (int)(buffertimer *100/ bufferTime);
            if (displayprogress>100) {
                displayprogress = 100;
            }
            schduleText.text = "加载中 " + displayprogress.ToString() + "%";
            percent = displayprogress / 100f;
            schduleImage.sizeDelta = new Vector2(percent * originSchduleWidth, schduleImage.rect.height);
            yield return new WaitForEndOfFrame();
        }
        SetExitSelf();
        isTrueLoading = true;
        LoginPanelMgr.SetOpenSelf();
    }


}
