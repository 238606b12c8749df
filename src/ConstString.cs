/// <summary>
/// Named strings for pages and scenes; mainScene is what startup loading receives.
/// </summary>
public class ConstString
{
    public const string homePage = "homePage";
    public const string selectRolePanel = "selectRolePanel";
    /// <summary>
    /// 登录前加载的主场景
    /// </summary>
    public const string mainScene = "Main";
}
