using Siemens.Sizer.Logging.Interfaces;
using Cyravex.Plugin;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Desktop.Common.UI.Printing.Helpers;
using Shared.Common.Infrastructure.Globalization;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Printing.RampUp
{
    /// <summary>
    /// Factory for RampUpDataCollectorStrategies
    /// </summary>
    public interface IRampUpDataCollectorStrategyFactory
    {

        /// <summary>
        /// Creates a RampUpDataCollectorStrategy
        /// </summary>
        /// <returns>RampUpDataCollectorStrategy</returns>
        RampUpDataCollectorStrategy Create();

    }
}
