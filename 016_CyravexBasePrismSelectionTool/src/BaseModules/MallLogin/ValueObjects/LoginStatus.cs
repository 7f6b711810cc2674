// LoginStatus: state of the mall login (missing from the first commit).
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.MallLogin.ValueObjects;

public enum LoginStatus
{
    Default,
    Verifying,
    Success,
    Failed
}
