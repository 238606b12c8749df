/*
 * Serializable set of panel prefab references, one per panel. Each panel's SetOpenSelf passes its
 * field to UImgr, which copies the prefab under its own transform.
 */
using UnityEngine;

/// <summary>
/// 各面板的预制体
/// </summary>
[System.Serializable]
public class UIPanels
{
    public GameObject loadingPanel;
    public GameObject loginPanel;
    public GameObject oneYuanPanel;
    public GameObject selectRolePanel;
    public GameObject sevenDaysAwardPanel;
    public GameObject banHaoPanel;
    public GameObject helpPanel;
    public GameObject aboutPanel;
    public GameObject cdkPanel;
    public GameObject gainThingPanel;
}
