/*
 * Reads two SDK online switches: looseUI sets this object's flag, and specialUser sets UImgr's
 * flag. Each is true only for exactly "1".
 */
using UnityEngine;

/// <summary>
/// 购买按钮的界面样式，来自在线参数
/// </summary>
public class ShowBtUI : MonoBehaviour
{
    public static ShowBtUI instance;
    /// <summary>
    /// 宽松界面：购买按钮带价格
    /// </summary>
    public bool isLooseUI;

    void Awake()
    {
        instance = this;
    }

    public void GetShowBtUIParam()
    {
        isLooseUI = LJoymeng.Instance.GetOnlineParam("looseUI") == "1";
    }

    public void SetIsSpecialUser()
    {
        UImgr.instance.isSpecialUser = LJoymeng.Instance.GetOnlineParam("specialUser") == "1";
    }
}
