/*
 * Drives the gift chain. GetPackageParams splits the giftPackages online parameter at commas into
 * paths. Each SetOpenNextGiftPanel call takes the lowest index not yet shown, records it, stores
 * its path on UImgr and opens the one-yuan panel. Nothing here clears the shown list, so with
 * three paths the fourth call returns false.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 礼包链：在线参数配置的礼包面板，自动一个接一个弹出
/// </summary>
public class ShowGiftBox : MonoBehaviour
{
    public static ShowGiftBox instance;
    public string[] packagePaths = new string[0];
    /// <summary>
    /// 这一轮已经弹出过的礼包序号
    /// </summary>
    public List<int> hadShowGiftIndexs = new List<int>();

    void Awake()
    {
        instance = this;
    }

    public void GetPackageParams()
    {
        packagePaths = LJoymeng.Instance.GetOnlineParam("giftPackages").Split(',');
    }

    /// <summary>
    /// 打开下一个还没弹过的礼包，没有了返回false
    /// </summary>
    public bool SetOpenNextGiftPanel()
    {
        for (int i = 0; i < packagePaths.Length; i++)
        {
            if (!hadShowGiftIndexs.Contains(i))
            {
                hadShowGiftIndexs.Add(i);
                UImgr.instance.tempGiftPanelPath = packagePaths[i];
                OneYuanPanel.SetOpenSelf(null);
                return true;
            }
        }
        return false;
    }
}
