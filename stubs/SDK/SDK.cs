// Stand-in for the publisher's SDK (not the SDK itself): channel login, payment, pages and
// online parameters. What the SDK would show on a screen of its own is printed; its settings
// come from SdkSettings.txt beside this file.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public enum PayResultCode { PayResultSuccess, PayResultFailed }

public class PayResult
{
    public PayResultCode code;
}

public delegate void PayCallback(PayResult result, int param1, int payType);

public class LJoymeng
{
    public static readonly LJoymeng Instance = new LJoymeng();
    public static event Action<bool> OnChannelLoginListener;

    static readonly ILookup<string, string> settings = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "SdkSettings.txt"))
        .Where(l => !l.StartsWith("#") && l.Contains('=')).ToLookup(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));

    public string UID { get { return GetOnlineParam("uid"); } }

    public string GetOnlineParam(string key) { return settings[key].FirstOrDefault() ?? ""; }

    /// <summary>No activity runs in the stand-in, so no page opens.</summary>
    public bool ShowActivityPage(bool show)
    {
        Debug.Log("[SDK] no activity page");
        return false;
    }

    public void ShowMailDialog(string type) { Debug.Log("[SDK] mail dialog: " + type); }

    public void SendPageLog(bool enter, string from, string to, string extra) { Debug.Log("[SDK] page log: " + from + " -> " + to); }

    internal static void RaiseLogin(bool success) { OnChannelLoginListener?.Invoke(success); }
}

public class LSDKManager
{
    public static readonly LSDKManager Instance = new LSDKManager();
    public readonly SDKInstance sdkInstance = new SDKInstance();
}

public class SDKInstance
{
    public void Login()
    {
        Debug.Log("[SDK] channel sign-in succeeded");
        LJoymeng.RaiseLogin(true);
    }

    public void ExitGame() { Application.Quit(); }
}

public class LPayment
{
    public static readonly LPayment Instance = new LPayment();
    public readonly PaySDK paySDK = new PaySDK();
}

public class PaySDK
{
    /// <summary>The stand-in takes no money: unpaid, unless a test's own code sets this.</summary>
    public PayResultCode answer = PayResultCode.PayResultFailed;

    public bool HaveMoreGame() { return LJoymeng.Instance.GetOnlineParam("haveMoreGame") == "1"; }
    public string GetHelp() { return LJoymeng.Instance.GetOnlineParam("help"); }
    public string GetAbout() { return LJoymeng.Instance.GetOnlineParam("about"); }
    public void StartMoreGame() { Debug.Log("[SDK] more games page"); }

    public void Pay(int id, int count, bool isGift, PayCallback callback)
    {
        Debug.Log("[SDK] pay for " + id + " x" + count + (isGift ? " (gift)" : "") + ": " + answer);
        callback(new PayResult { code = answer }, id, 0);
    }
}

namespace UserAgent
{
    public static class UserJumpAPI
    {
        public static void jumpUserServerPage() { Application.OpenURL(LJoymeng.Instance.GetOnlineParam("userServerPage")); }
        public static void jumpUserprivacyPage() { Application.OpenURL(LJoymeng.Instance.GetOnlineParam("userPrivacyPage")); }
    }
}
