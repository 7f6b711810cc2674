/*
 * Read-only view of a search state paired with a power group data result, for code that only reads
 * both.
 */
using Desktop.Common.UI.Backend.Controller;

using Shared.DCLink.ApplicationServices.SS_GetPowerGroupData;

namespace Desktop.DCLink.UI.Backend;

public interface IControllerStrategyResult
{
    SearchServiceState State { get; }
    
    GetPowerGroupDataResult Result { get; }
}
