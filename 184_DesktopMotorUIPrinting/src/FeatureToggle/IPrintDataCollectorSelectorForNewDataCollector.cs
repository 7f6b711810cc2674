/*
 * Contract for choosing the data collector for an axis and device, with a flag for an
 * emergency-stop check. It also has an Initialize method that takes the status calculation service
 * and an image render function.
 */
using System;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Printing.FeatureToggle
{
    public interface IPrintDataCollectorSelectorForNewDataCollector
    {
        IBaseDataCollector CreateDataCollectorToUseForNewDataCollector(IReadOnlyAxis axisAdapter, IReadOnlyDevice device, bool withEmergencyStopCheck);
        void Initialize(IStatusCalculationService statusCalculationService, Func<Func<object>, double, byte[]> renderToByteArrayFunc);
    }
}
