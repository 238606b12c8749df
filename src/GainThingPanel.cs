/*
 * Keeps no instance, so each call copies the prefab into a new popup, labels it, for example "3
 * x5", and records it as current.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 获得物品弹窗，每次获得弹一个
/// </summary>
public class GainThingPanel : UIPanelBase
{
    public Text thingText;

    public static void SetOpenSelf(int id, int count, bool isshoweffect)
    {
        GameObject temppanel = UImgr.SetOpenSelf(UImgr.instance.uipanels.gainThingPanel);
        temppanel.GetComponent<GainThingPanel>().thingText.text = id + " x" + count;
        UImgr.instance.SetAddCurPanel(temppanel);
    }
}
