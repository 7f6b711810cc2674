/*
 * Specializes IEC single-device feeder updates for power sockets. Before delegating to the base
 * update, it writes the filter result's Mlfb as the short-circuit protection device and, only for
 * a Base5SUFilterResult, copies its IEC 60947 breaking capacity onto the power socket
 * configuration.
 */
using System;

using JetBrains.Annotations;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.FeederBase;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.feeder.Common
{
    public class PowerSocketIecDeviceCreationHelper : IecSingleDeviceCreationHelper
    {
        public PowerSocketIecDeviceCreationHelper([NotNull] ICpdServiceContainer services, [NotNull] IFeederDevicesCreatorIec feederDevicesCreatorIec) : base(services, feederDevicesCreatorIec)
        {
        }

        protected override void UpdateFeeder([NotNull] IFeederIec feeder, [NotNull] IDeviceFilterResult result)
        {
            if (feeder is null)
            {
                throw new ArgumentNullException(nameof(feeder));
            }

            if (result is null)
            {
                throw new ArgumentNullException(nameof(result));
            }

            var userDefinedConfig = feeder.UserDefinedConfig;
            userDefinedConfig.ShortCircuitProtectionDeviceMlfb = result.Mlfb;

            // Take value from search result
            if (result is Base5SUFilterResult base5SUFilterResult)
            {
                // Other result types leave BreakingCapacityOfSelectedRCBO unchanged, so any
                // previously stored value stays in place.
                feeder.PowerSocketConfig.BreakingCapacityOfSelectedRCBO = base5SUFilterResult.BreakingCapacityIcuIec60947;
            }

            // The base update runs after these assignments, so it sees the feeder already carrying
            // the new Mlfb and breaking capacity.
            base.UpdateFeeder(feeder, result);
        }
    }
}
