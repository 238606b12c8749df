using UnityEngine;

using DG.Tweening;
using System.Collections;

/// <summary>
/// Rolling eight-digit counter where each digit strip scrolls through 0-9 before stopping on its
/// target value.
/// </summary>
public class NumberController : MonoBehaviour {
    /// <summary>
    /// 目标数字，会被处理成8位数字
    /// </summary>
    private int targetNumber;

    /// <summary>
    /// 数字的物体包，数字不参与滑动的
    /// </summary>
    public GameObject[] numberObjs;

    /// <summary>
    /// 存放0-9图片的父容器,0-9的存放图片要跟数字保持一致
    /// </summary>
    public Transform[] numberParents;

    /// <summary>
    /// 滑动间隔时间
    /// </summary>
   public float intervalTime = 0.2f;

    /// <summary>
    /// //每个数字父亲物体的初始Y值，做复用的
    /// </summary>
    private float originPosY;


   /// <summary>
   /// 数字滑动的UI面板，因为角色会动态的大小变化
   /// </summary>
    public GameObject numberPanel;

    /// <summary>
    /// 每一帧的数字结果
    /// </summary>
    public int[] eachBitNums = new int[8];

    /// <summary>
    /// Set when the last digit is scheduled, so only that digit's final tween opens the account
    /// data.
    /// </summary>
    private bool isFinalState = false;
    void Awake()
    {
        originPosY = numberParents[0].transform.localPosition.y;
    }

    void SetInit()
    {
        for (int i = 0; i < numberObjs.Length; i++)
        {
            GameHelper.SetActiveSafely(numberObjs[i],false);
        }
    }


    private void OnDisable()
    {
        for (int i = 0; i < numberParents.Length; i++)
        {
            // Tweens on inactive strips are left alone; active ones are killed so no callbacks
            // fire while disabled.
            if (numberParents[i].gameObject.activeSelf)
            {
                numberParents[i].DOKill();
            }
        }
    }
    /// <summary>
    /// 设置右边数字的目标数字
    /// </summary>
    /// <param name="target"></param>
    public void SetTargetNumber(int target)
    {
        SetInit();
        targetNumber = target;
        SetAnalysisNumber(targetNumber);
    }

    /// <summary>
    /// 无限滑动的默认最后一位数字样子,
    /// </summary>
    /// <param name="numberparent"></param>
    public void SetAlwaysSlideNumber(Transform numberparent)
    {
        int temprandom = Random.Range(0, 10);
        // Each digit is 50 units tall, so a strip offset by 450 shows digit 9; a random start of 3
        // begins at +150 and rolls up to +450 before it loops.
        numberparent.transform.localPosition = new Vector3(numberparent.transform.localPosition.x, originPosY + temprandom * 50, numberparent.transform.localPosition.z);
        // SetUpdate(true) uses unscaled time so rolling continues while the game is paused.
        numberparent.DOLocalMoveY(originPosY + 450, intervalTime).SetUpdate(true).SetLoops(-1, LoopType.Restart);
    }
    /// <summary>
    /// 每位滑动，最终会滑动到第一个是0-10的值 ，每位都要加450
    /// </summary>
    /// <param name="numberparent"></param>
    public void SetSlideNumber(Transform numberparent,int bitnumber)
    {
        // Kills the endless loop started for this strip before the final roll.
        numberparent.DOKill();
        // Read now: the flag is set for the last digit while the digit before it is still rolling.
        bool isfinal = isFinalState;
        numberparent.transform.localPosition = new Vector3(numberparent.transform.localPosition.x, originPosY, numberparent.transform.localPosition.z);
        numberparent.DOLocalMoveY(originPosY + 450, intervalTime).SetUpdate(true).OnComplete(() =>
        {
            numberparent.transform.localPosition = new Vector3(numberparent.transform.localPosition.x, originPosY, numberparent.transform.localPosition.z);
            // Stops on the target digit, e.g. 7 ends at originPosY + 350.
            numberparent.DOLocalMoveY(originPosY + bitnumber * 50, intervalTime).SetUpdate(true).OnComplete(() =>
            {
                //最后的回调
                if (isfinal)
                {
                    isFinalState = false;
                   SuccessPanel.instance.SetShowAccountData();
                }
                numberparent.DOKill();
            });
        });
    }

    private void SetAnalysisNumber(int target)
    {
        // 1234 becomes "00001234"; a negative or over-eight-digit value gives a length that does
        // not match the eight-slot array.
        string tempstr = target.ToString().PadLeft(8,'0');
        char[] canalysis = tempstr.ToCharArray();
        for (int i = 0; i < canalysis.Length; i++)
        {
            eachBitNums[i] = int.Parse(canalysis[i].ToString());
        }
        StartCoroutine(SetDelaySlideNumber());
    }


    IEnumerator SetDelaySlideNumber()
    {
        bool judgefirstbitiszero = false;
        // Leading zeros are skipped so no strips show for them; the last digit always shows, so a
        // target of 0 rolls to a single 0.
        for (int i = 0; i < eachBitNums.Length; i++)
        {
            if (!judgefirstbitiszero)
            {
                if (eachBitNums[i]==0 && i < eachBitNums.Length - 1)
                {
                    continue;
                }
                else
                {
                    judgefirstbitiszero = true;
                    // From the first non-zero digit on, every remaining strip starts rolling and
                    // then settles left to right, one interval apart.
                    for (int j = i; j < numberObjs.Length; j++)
                    {
                        GameHelper.SetActiveSafely(numberObjs[j], true);
                        SetAlwaysSlideNumber(numberParents[j]);
                    }

                    // A single-digit number has its first non-zero digit in the last slot, so it
                    // is also the final one.
                    if(i == eachBitNums.Length - 1)
                    {
                        isFinalState = true;
                    }
                    numberPanel.transform.DOScale(new Vector3(3f, 3f, 1f), 0.2f).SetLoops(2, LoopType.Yoyo).SetUpdate(true);
                    SetSlideNumber(numberParents[i], eachBitNums[i]);
                    yield return new WaitForSeconds(intervalTime);
                }
            }
            else
            {
                if (i == eachBitNums.Length - 1)
                {
                    isFinalState = true;
                    // A short number's first pulse is still running; it is finished first so this
                    // pulse starts from, and returns to, the panel's own size.
                    numberPanel.transform.DOKill(true);
                    numberPanel.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.2f).SetLoops(2, LoopType.Yoyo);
                }
                 
                SetSlideNumber(numberParents[i], eachBitNums[i]);
                yield return new WaitForSeconds(intervalTime);
            }

        }
    }

    public void SetTestFunc()
    {
        SetTargetNumber(9999999);
    }
}
