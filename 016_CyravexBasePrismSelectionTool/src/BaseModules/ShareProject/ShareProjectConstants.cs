/*
 * Holds restriction option values, each paired with a _TextId text key for its label. These cover
 * the expiry options (7, 30, custom, none) and the password options (all, some). The class also
 * holds the shareId key name and the modes in which a share entry point can be displayed.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject;

public static class ShareProjectConstants {
    public static string ExpireDateOption_7 = "7";
    public const string ShareId = "shareId";
    public const string ExpireDateOption_7_TextId = "Solutions.Restrictions.ExpireDate.7";
    public const string ExpireDateOption_30 = "30";
    public const string ExpireDateOption_30_TextId = "Solutions.Restrictions.ExpireDate.30";
    public const string ExpireDateOption_Custom = "custom";
    public const string ExpireDateOption_Custom_TextId = "Solutions.Restrictions.ExpireDate.Unknown";
    public const string ExpireDateOption_Non = "non";
    public const string ExpireDateOption_Non_TextId = "Solutions.Restrictions.ExpireDate.Non";
    public const string PasswordOption_All = "all";
    public const string PasswordOption_All_TextId = "Solutions.Restrictions.Password.All";
    public const string PasswordOption_Some = "some";
    public const string PasswordOption_Some_TextId = "Solutions.Restrictions.Password.Some";

    /// <summary>
    /// MasterViewModel maps IconButton and IconButtonWithText to its two Show flags; MenuItem
    /// leaves both flags false.
    /// </summary>
    public enum VisualizationMode {
        IconButton,
        IconButtonWithText,
        MenuItem
    }
}
