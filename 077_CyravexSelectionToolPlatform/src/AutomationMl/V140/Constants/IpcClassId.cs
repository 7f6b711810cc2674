// Device type ids of the IPC classes whose order numbers the V140 AutomationML helpers rewrite (the literals that V130 uses inline).
namespace Cyravex.SelectionTool.Platform.AutomationMl.V140.Constants;

public static class IpcClassId
{
    public const string BoxIpc127E = "BoxIpc127E";
    public const string BoxIpc427E = "BoxIpc427E";
    public const string RackIpc547J = "RackIpc547J";
    public const string PanelIpc277E = "PanelIpc277E";
    public const string PanelIpc277G = "PanelIpc277G";
    public const string PanelIpc477E = "PanelIpc477E";
    public const string PanelIpc477EPro = "PanelIpc477EPro";
    public const string PanelIpc677E = "PanelIpc677E";
}
