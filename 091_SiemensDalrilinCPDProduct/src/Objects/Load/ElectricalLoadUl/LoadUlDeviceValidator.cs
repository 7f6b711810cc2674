using System;
using System.Diagnostics;
using System.Linq;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Product.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl
{
    /// <summary>
    /// Class LoadUlDeviceValidator.
    /// </summary>
    public class LoadUlDeviceValidator : LoadDeviceValidatorBase<UL>
    {
        private readonly ICpdMainCircuitEnvironmentUl m_MainCircuitEnvironment;
        private readonly ILoadUlValidator m_LoadUlValidator;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadUlDeviceValidator"/> class.
        /// </summary>
        /// <param name="mainCircuitEnvironment">The main circuit environment data.</param>
        /// <param name="loadUlValidator">The load UL validator.</param>
        /// <param name="statusCalculationService">The status calculation service.</param>
        /// <param name="graphHelper">The graph helper.</param>
        public LoadUlDeviceValidator(ICpdMainCircuitEnvironmentUl mainCircuitEnvironment,
                                           ILoadUlValidator loadUlValidator,
                                           IStatusCalculationService statusCalculationService,
                                           IGraphHelper graphHelper) : base(statusCalculationService, graphHelper)
        {
            m_MainCircuitEnvironment = mainCircuitEnvironment;
            m_LoadUlValidator = loadUlValidator;
        }

        /// <summary>
        /// Called when the load device is changed.
        /// </summary>
        /// <param name="graph">The current graph.</param>
        /// <param name="changes">The changes.</param>
        public override void OnChange(IGraph graph, GraphChangeSet changes)
        {
            // Times the base pass, which calls ValidateElectricalLoadDevice, and logs the duration
            // at debug level.
            var stopwatch = Stopwatch.StartNew();
            base.OnChange(graph, changes);
            stopwatch.Stop();
            Siemens.Dalrilin.CPD.Common.Logger.CPDLogger.Debug($"{nameof(LoadUlDeviceValidator)} took {stopwatch.Elapsed}");
        }

        /// <summary>
        /// Validates the electrical load device.
        /// </summary>
        /// <param name="graph">The current graph.</param>
        /// <param name="electricalLoadDevice">The electrical load device.</param>
        protected override void ValidateElectricalLoadDevice(IGraph graph, IReadOnlyDevice electricalLoadDevice)
        {
            // Only UL load devices are checked here; a null or other device type leaves its status
            // untouched, so the null-conditional on the next line is never what filters out null.
            if (!ElectricalLoadUlDeviceType.IsElectricalLoadUlDeviceType(electricalLoadDevice)) return;

            var loadGroup = electricalLoadDevice?.GetGroup();
            if (loadGroup == null) return;

            // Only the first electrical load of the group is validated; any further loads in the
            // same group do not affect the device status.
            var electricalLoad = m_MainCircuitEnvironment.GetElectricalLoads(loadGroup).FirstOrDefault();
            DeviceStatusResult deviceStatusResult;

            if (electricalLoad == null)
            {
                // A group with no loadable electrical load is marked as not loadable rather than
                // invalid.
                deviceStatusResult = GetLoadNotLoadableResult();
            }
            else
            {
                var status = m_LoadUlValidator.Validate(electricalLoad);

                if (status != LoadStatus.Ok)
                {
                    deviceStatusResult = GetLoadNotValidResult(electricalLoadDevice);
                }
                else
                {
                    deviceStatusResult = DeviceStatusResult.Ok;
                    // The infeed-settings-changed status is reset only on a fully valid load, so
                    // an earlier infeed change stays flagged until the load validates again.
                    ResetInfeedSettingsChangedStatusToOk(electricalLoadDevice);
                }
            }

            // The result is stored under its own Guid, so each outcome kind replaces the previous
            // entry of the same kind.
            m_StatusCalculationService.UpdateResult(electricalLoadDevice, deviceStatusResult.Guid, deviceStatusResult);
        }
    }
}
