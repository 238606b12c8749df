/*
 * Awake publishes this root as the shared instance; it holds nothing else.
 */
using UnityEngine;

/// <summary>
/// 所有角色的根节点
/// </summary>
public class AllRoleMgr : MonoBehaviour
{
    public static AllRoleMgr instance;

    void Awake()
    {
        instance = this;
    }
}
