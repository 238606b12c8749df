/*
 * Base for panels that open through UImgr. A subclass passes its static instance, which is null
 * before its first Awake, together with its prefab.
 */
using UnityEngine;

/// <summary>
/// 面板基类
/// </summary>
public class UIPanelBase : MonoBehaviour
{
    /// <summary>
    /// 面板还没有就从预制体创建，有就重新显示，然后记为当前面板
    /// </summary>
    protected static void SetOpenPanel(UIPanelBase panel, GameObject prefab)
    {
        GameObject tempgo = panel == null ? UImgr.SetOpenSelf(prefab) : panel.gameObject;
        UImgr.SetShowPanel(tempgo);
        UImgr.instance.SetAddCurPanel(tempgo);
    }
}
