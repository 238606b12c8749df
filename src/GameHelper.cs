/*
 * UI helpers: a SetActive that skips a missing object, and setting an Image's sprite from a
 * resource loaded by name.
 */
using UnityEngine;
using UnityEngine.UI;

public static class GameHelper
{
    /// <summary>
    /// 物体为空或已销毁时什么都不做
    /// </summary>
    public static void SetActiveSafely(GameObject go, bool isactive)
    {
        if (go != null)
        {
            go.SetActive(isactive);
        }
    }

    public static void SetSprite(Image img, string spritename)
    {
        img.sprite = Resources.Load<Sprite>(spritename);
    }
}
