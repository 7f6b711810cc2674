using Desktop.Common.UI.Backend.Controller;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.DCLink.ApplicationServices.SS_GetCsmData;

namespace Desktop.DCLink.UI.Backend.ControlSupplyModule
{
    /// <summary>
    /// Strategy of the control supply module data lookup, watching the DC link and its axes.
    /// </summary>
    public interface ICsmDataControllerStrategy : IControllerStrategyWithResult<GetCsmDataInput, GetCsmDataResult>, IChangeNotifiable
    {
    }
}
