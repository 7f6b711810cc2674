/*
 * Two string values classifying a user's company: primary or recent.
 */
namespace Cyravex.Business.SelectionTool.Constants;

public static class UserDataConstants
{
    public struct UserCompanyType
    {
        public const string Primary = "primary";
        public const string Recent = "recent";
    }
}
