/*
 * Keeps background music and sound effects on two audio sources whose on and off flags are stored
 * through LPlayerUtils. MusicType doubles as the index into audioSource, so BGM uses entry 0 and
 * Sound uses entry 1. SetSwitch mutes by volume and saves the flag, and Start reapplies the saved
 * flags when the object first runs.
 */
using UnityEngine;

public enum MusicType
{
    BGM,
    Sound,
}
public class MusicMgr : MonoBehaviour
{

    public static MusicMgr instance;

    /// <summary>
    /// 是否打开背景音乐，默认是打开的
    /// </summary>
    public bool isBGMOpen
    {
        get
        {
            // A missing key reads as 1, so music starts on; any stored value other than 1 reads as
            // off.
            int temp = LPlayerUtils.GetInt("isBGMOpen", 1);
            return temp == 1 ? true : false;
        }
        set
        {
            int temp = value ? 1 : 0;
            LPlayerUtils.Save("isBGMOpen", temp);
        }
    }

    /// <summary>
    ///  音效开关
    /// </summary>
    public bool isSoundOpen
    {
        get
        {
            int temp = LPlayerUtils.GetInt("isSoundOpen", 1);
            return temp == 1 ? true : false;
        }
        set
        {
            int temp = value ? 1 : 0;
            LPlayerUtils.Save("isSoundOpen", temp);
        }
    }

    public AudioSource[] audioSource;

    ///-------------------------------- UI音效，背景----------------------------------------
    /// <summary>
    /// 登录背景，选角背景，角色进入滑动，购买道具，选角界面引导，通用按钮，对话按钮，战斗被架住被攻击时，战斗界面引导，血条变化声音，二级菜单滑动，物品购买，寻路传送门，背包换装备，移动看地图，（登录界面音效，战斗界面音效，对话界面音效）
    /// </summary>
    public AudioClip[] audioClipsUI;
    ///----------------------------------战斗音效-----------------------------------------

    public AudioClip[] audioClipsFight;
    void Awake()
    {
        // The object survives scene loads, and each Awake makes the newest copy the shared
        // instance.
        DontDestroyOnLoad(gameObject);
        instance = this;
    }

    void Start()
    {


        if (isBGMOpen)
        {
            SetSwitch(MusicType.BGM, true);
        }
        else
        {
            SetSwitch(MusicType.BGM, false);
        }

        if (isSoundOpen)
        {
            SetSwitch(MusicType.Sound, true);
        }
        else
        {
            SetSwitch(MusicType.Sound, false);
        }
    }

    /// <param name="soundloop">顺便判断声音是否播放时候循环</param>
    public void SetPlayMusic(AudioClip clip, MusicType  type,bool soundloop=false)
    {
        if (type==MusicType.BGM)
        {
            // Background music plays even when switched off; it is silenced by the zero volume
            // that SetSwitch set, not by skipping playback.
            audioSource[(int)type].clip = clip;
            audioSource [(int)type].Play ();
        }
        else
        {
            if (soundloop)
            {
                if (isSoundOpen)
                {
                    // With soundloop, the clip replaces whatever the effect source holds and
                    // restarts it; otherwise PlayOneShot layers it over sounds already playing.
                    // Both are skipped while effects are off.
                    audioSource[(int)type].clip = clip;
                    audioSource[(int)type].Play();
                }
            }
            else
            {
                if (isSoundOpen)
                {
                    audioSource[(int)type].PlayOneShot(clip);
                }
            }
        }
    }
    public void SetSwitch(MusicType type, bool isopen)
    {
        if (type==MusicType.BGM)
        {
            if (isopen == false)
            {
                // Volume is set along with the flag so muting takes effect at once.
                audioSource[0].volume = 0;
                isBGMOpen = false;
            }
            else
            {
                audioSource[0].volume = 1;
                isBGMOpen = true;
            }
        }
        else
        {
            if (isopen == false)
            {
                audioSource[1].volume = 0;
                isSoundOpen = false;
            }
            else
            {
                audioSource[1].volume = 1;
                isSoundOpen = true;
            }
        }
    }
}
