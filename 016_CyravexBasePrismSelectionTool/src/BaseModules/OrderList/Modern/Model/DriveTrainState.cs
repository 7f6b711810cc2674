// DriveTrainState: state of a drive-train request to the cloud service (missing from the first commit).
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model;

public enum DriveTrainState
{
    Processing,
    Finished,
    Error,
    Cancelled,
    Expired
}
