/*
 * Lets callers obtain a new AlienMotorDataCollectorStrategy without supplying its dependencies,
 * which the implementing factory holds.
 */
using Shared.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Printing.Helpers;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Cyravex.Plugin;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Motor.UI.Printing.Alien
{
    public interface IAlienMotorDataCollectorStrategyFactory
    {
        AlienMotorDataCollectorStrategy Create();
    }
}
