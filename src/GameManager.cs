/*
 * The manager creates one Player along with itself. Awake publishes the manager, so other scripts
 * can reach the player's flags through instance.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public Player Player = new Player();

    void Awake()
    {
        instance = this;
    }
}

public class Player
{
    public PlayerFlags m_flags = new PlayerFlags();
}

public class PlayerFlags
{
    /// <summary>
    /// 战斗是否胜利
    /// </summary>
    public bool isWin;
}
