/*
 * Sets a feeder-configuration status on each newly created 3RT contactor whose device sits in a
 * group that has a parent. After a graph change, OnChange picks out the created contactors. For
 * each one it resolves the device, the parent group and that group's first feeder, and reads the
 * contactor size from its MLFB. It then writes either a warning or Ok through the status
 * calculation service under one fixed status GUID. The two injected services are the only state,
 * and they are only read.
 */
using System.Diagnostics;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase
{
    /// <summary>
    /// Reacts to creation of 3RT contactors to set a warning if a contactor without NC contact would be used for star-delta load
    /// </summary>
    public class ContactorChecker : IChangeTrackingListener
    {
        private readonly ICpdMainCircuitEnvironments m_CpdMainCircuitEnvironments;
        private readonly IStatusCalculationService m_StatusCalculationService;

        /// <summary>
        /// Constructor for the ContactorChecker.
        /// </summary>
        public ContactorChecker(ICpdMainCircuitEnvironments cpdMainCircuitEnvironments, IStatusCalculationService statusCalculationService)
        {
            m_CpdMainCircuitEnvironments = cpdMainCircuitEnvironments;
            m_StatusCalculationService = statusCalculationService;
        }

        /// <inheritdoc/>
        public void OnChange(GraphChangeSet? changes)
        {
            // Timing is logged only when at least one contactor was created, because the early
            // return below skips the debug message.
            var stopwatch = Stopwatch.StartNew();
            // Beim Anlegen neuer Artikel schauen, ob 3RT-Hauptschütz angelegt wurde
            var newContactors = changes?.CreatedArticles.Where(x => x.Is3RTContactor()).ToList();
            if (newContactors == null || !newContactors.Any())
            {
                return;
            }

            foreach (var newContactor in newContactors)
            {
                var device = newContactor.GetDevice();
                // group can only be non-null when device is non-null, which is what the device!
                // below relies on.
                var group = device?.GetGroup()?.GetParent();
                var contactorMlfb = newContactor.Mlfb;

                // nur, wenn es ein Abgang ist, und zwar Stern-Dreieck
                if (group != null)
                {
                    // Only the group's first feeder is checked. A null environments service or a
                    // group with no feeder leaves feeder null, and that leads to the Ok branch.
                    var feeder = m_CpdMainCircuitEnvironments?.GetFeeders(group).FirstOrDefault();
                    // If the size cannot be read from the MLFB, no status is written for this
                    // contactor at all.
                    if (Contactor3RT.Size.GetValueFromCpd(contactorMlfb, out DalrilinDeviceSize size))
                    {
                        if (feeder != null && feeder.StartType == StartType.StarDelta && size == DalrilinDeviceSize.S00 && !ContactorProvider.IsNcContactor(contactorMlfb))
                        {
                            var result = new DeviceStatusResult("DeviceNotFittingControlDevicesWarningTitle", "ContactorWithNoNcAuxiliaryContacts", CalculationResultType.Warning);
                            m_StatusCalculationService.UpdateResult(device!, Constants.DevicesNotFittingFeederConfigurationStatusGuid, result);
                        }
                        else
                        {
                            m_StatusCalculationService.UpdateResult(device!, Constants.DevicesNotFittingFeederConfigurationStatusGuid, DeviceStatusResult.Ok);
                        }
                    }
                }
            }
            stopwatch.Stop();
            CPDLogger.Debug($"{nameof(ContactorChecker)} took {stopwatch.Elapsed}");
        }
    }
}
