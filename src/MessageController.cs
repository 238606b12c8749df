/*
 * Shows a message by setting the shared label's text and colour, then activating it. A newer
 * message overwrites the older one, and this code never hides it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 屏幕提示消息
/// </summary>
public class MessageController : MonoBehaviour
{
    public static MessageController instance;
    public Text messageText;

    void Awake()
    {
        instance = this;
    }

    public static void SetShowMessage(string message, Color color, string position)
    {
        instance.messageText.text = message;
        instance.messageText.color = color;
        GameHelper.SetActiveSafely(instance.messageText.gameObject, true);
    }
}
