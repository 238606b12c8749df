/*
 * Drives an expandable settings menu whose child buttons slide out in a row and collapse back,
 * plus handlers for the buttons inside it. The open state lives in btnMenuIsClose. SetBtnMenuFunc
 * toggles it with tweens, and ResetMenu snaps the menu shut without animation each time the object
 * is enabled. The audio icon mirrors MusicMgr's stored background music flag.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MenuFunc : MonoBehaviour
{

    public GameObject moreGameObj;
    private Image setImg;
    public Image audioImg;
    public bool btnMenuIsClose = true;
    private float moveOffsetX = 65f;
    private void Start()
    {
        // OnEnable runs before Start, but ResetMenu touches setImg only when the menu is open.
        // That cannot happen on the first enable, since btnMenuIsClose starts true.
        setImg = GetComponent<Image>();

        if (LPayment.Instance.paySDK.HaveMoreGame())
        {
            GameHelper.SetActiveSafely(moreGameObj, true);
        }
        else
        {
            GameHelper.SetActiveSafely(moreGameObj, false);
        }

        if (MusicMgr.instance.isBGMOpen == false)
        {
            GameHelper.SetSprite(audioImg, "closeaudio");
        }
        else
        {
            GameHelper.SetSprite(audioImg, "openaudio");
        }
    }
    private void OnEnable()
    {
        ResetMenu();
    }
    public void SetBtnMenuFunc()
    {
        if (btnMenuIsClose)
        {
            btnMenuIsClose = false;
            GameHelper.SetSprite(setImg, "openset");
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                // Stops a collapse still running, so its OnComplete does not hide the opened child.
                child.DOKill();
                child.localScale = Vector3.one;
                // Children spread out at equal steps: the third child (i = 2) moves to x = 195.
                child.DOLocalMoveX((i + 1) * moveOffsetX, 0.3f);
            }
        }
        else
        {
            btnMenuIsClose = true;
            GameHelper.SetSprite(setImg, "closeset");
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform tran = transform.GetChild(i);
                // Collapsed children are hidden by scaling to zero only once they reach x = 0;
                // opening restores scale one.
                tran.DOLocalMoveX(0, 0.3f).OnComplete(() =>
                {
                    tran.localScale = Vector3.zero;
                });
            }
        }
    }
    /// <summary>
    /// 重置菜单顺序，顺便把图标关打开
    /// </summary>
    private void ResetMenu()
    {

        if (btnMenuIsClose == false)
        {
            btnMenuIsClose = true;
            GameHelper.SetSprite(setImg, "closeset");
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform tran = transform.GetChild(i);
                // Only x is reset, so each child keeps its y and z; scale zero hides it as a
                // finished collapse would.
                tran.localPosition = new Vector3(0, tran.localPosition.y, tran.localPosition.z);

                tran.localScale = Vector3.zero;
            }
        }

        if (MusicMgr.instance.isBGMOpen)
        {
            GameHelper.SetSprite(audioImg, "openaudio");
        }
        else
        {
            GameHelper.SetSprite(audioImg, "closeaudio");
        }
    }


    /// <summary>
    /// 打开音乐、关闭音乐功能
    /// </summary>
    public void SetAudioFunc()
    {
        // The icon is chosen from the state before the switch, so it ends up showing the new
        // state: an open setting shows closeaudio and is then turned off.
        if (MusicMgr.instance.isBGMOpen)
        {
            GameHelper.SetSprite(audioImg, "closeaudio");
        }
        else
        {
            GameHelper.SetSprite(audioImg, "openaudio");
        }
        MusicMgr.instance.SetSwitch(MusicType.BGM,!MusicMgr.instance.isBGMOpen);
    }

    //帮助按钮

    public void SetHelp()
    {
        string url = LPayment.Instance.paySDK.GetHelp();
        HelpPanel.SetOpenSelf(url);
    }

    //更多游戏
    public void SetMoreGame()
    {

        LPayment.Instance.paySDK.StartMoreGame();
    }
    //关于
    public void SetAbout()
    {
        string about = LPayment.Instance.paySDK.GetAbout();
        AboutPanel.SetOpenSelf(about);
    }
    //兑换码
    public void SetCDK()
    {
        CDKPanel.SetOpenSelf();
    }
    //活动
    public void SetActivity()
    {

        if (LJoymeng.Instance.ShowActivityPage(true))
        {

        }
        else
        {
            // The message appears only when ShowActivityPage returns false.
            MessageController.SetShowMessage("活动暂未开放", Color.red,"middle");
        }
    }

    public void SetMailbox()
    {
        LJoymeng.Instance.ShowMailDialog("normal");       
    }
}
