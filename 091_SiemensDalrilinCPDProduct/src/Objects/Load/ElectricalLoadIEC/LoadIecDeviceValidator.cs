/*
 * Keeps the status of IEC electrical load devices current as the graph changes and as line-side
 * devices change or are removed. For each device the base validator hands over, it reads the first
 * load model from the device's group and first repairs dependent data: the power supply selection,
 * the frequency converter link and a default power socket. Each repair is saved. It then runs the
 * IEC load validator and writes the resulting status to the status calculation service. Line-side
 * device events take a shorter path that only revalidates the load found through that device.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Cyravex.Plugin;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.Common;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Common.Logger;
using ILineSideDevice = Siemens.CPD.LineSideDevices.ILineSideDevice;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC
{
    /// <summary>
    /// Class LoadIecDeviceValidator.
    /// </summary>
    public class LoadIecDeviceValidator : LoadDeviceValidatorBase<IEC>
    {
        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironment;
        private readonly ILoadIecValidator m_LoadIecValidator;

        private readonly ILoadDataProviderIec m_LoadDataProvider;
        private readonly ISinamicsLoadHelper m_SinamicsLoadHelper;
        private readonly ICultureProvider m_CultureProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadIecDeviceValidator"/> class.
        /// </summary>
        /// <param name="mainCircuitEnvironment">The main circuit environment data.</param>
        /// <param name="loadIecValidator">The load iec validator.</param>
        /// <param name="statusCalculationService">The status calculation service.</param>
        /// <param name="graphHelper">The graph helper.</param>
        /// <param name="loadDataProvider">The load data provider.</param>
        /// <param name="sinamicsLoadHelper">The sinamics load helper.</param>
        /// <param name="cultureProvider">Applicationdefault culture provider</param>
        /// <param name="lineSideDeviceProvider">The provider that manages the state of line side devices</param>
        public LoadIecDeviceValidator(ICpdMainCircuitEnvironmentIec mainCircuitEnvironment,
                                           ILoadIecValidator loadIecValidator,
                                           IStatusCalculationService statusCalculationService,
                                           IGraphHelper graphHelper,
                                           ILoadDataProviderIec loadDataProvider,
                                           ISinamicsLoadHelper sinamicsLoadHelper, 
                                           ICultureProvider cultureProvider,
                                           ILineSideDeviceProvider lineSideDeviceProvider) : base(statusCalculationService, graphHelper)
        {
            m_MainCircuitEnvironment = mainCircuitEnvironment;
            m_LoadIecValidator = loadIecValidator;
            m_LoadDataProvider = loadDataProvider;
            m_SinamicsLoadHelper = sinamicsLoadHelper;
            m_CultureProvider = cultureProvider;
            // Events are subscribed only when a provider is given; the change event and the
            // removal event share one handler.
            if (lineSideDeviceProvider != null)
            {
                lineSideDeviceProvider.LineSideDeviceChanged += OnLineSideDeviceChangedOrRemoved;
                lineSideDeviceProvider.LineSideDeviceRemoved += OnLineSideDeviceChangedOrRemoved;
            }
        }

        private void OnLineSideDeviceChangedOrRemoved(object sender, LinesideEventArgs e)
        {
            // Looks up the load fed through this line-side device; a null result or a load that is
            // not IEC is ignored.
            ICpdElectricalLoad electricalLoadModel = m_SinamicsLoadHelper.GetLoadFromFrequencyConverter(e.LineSideDevice);

            if (electricalLoadModel is IElectricalLoadIec cpdelectricalLoad)
            {
                LoadStatus loadStatus = m_LoadIecValidator.Validate(cpdelectricalLoad);
                SetLoadStatusToDevice(electricalLoadModel.Device, loadStatus);
            }
        }

        /// <summary>
        /// Called when the load device is changed.
        /// </summary>
        /// <param name="graph">The current graph.</param>
        /// <param name="changes">The changes.</param>
        public override void OnChange(IGraph graph, GraphChangeSet changes)
        {
            // Times the base pass over the change set and logs the elapsed time at debug level;
            // all the validation work happens inside the base call.
            var stopwatch = Stopwatch.StartNew();
            base.OnChange(graph, changes);
            stopwatch.Stop();
            CPDLogger.Debug($"{nameof(LoadIecDeviceValidator)} took {stopwatch.Elapsed}");
        }

        /// <summary>
        /// Validates the electrical load device.
        /// </summary>
        /// <param name="graph">The pluginproject that the load exists in.</param>
        /// <param name="electricalLoadDevice">The electrical load device.</param>
        protected override void ValidateElectricalLoadDevice(IGraph graph, IReadOnlyDevice electricalLoadDevice)
        {
            if (graph == null)
            {
                throw new ArgumentNullException(nameof(graph));
            }

            // Devices of any other type, and a null device, are skipped without a status update.
            if (!ElectricalLoadIecDeviceType.IsElectricalLoadIecDeviceType(electricalLoadDevice)) return;

            var loadGroup = electricalLoadDevice?.GetGroup();
            if (loadGroup == null) return;

            // Only the first load model in the group is repaired and validated.
            var electricalLoad = m_MainCircuitEnvironment.GetElectricalLoads(loadGroup).FirstOrDefault();

            if (electricalLoad == null)
            {
                // A group without a load model is marked as not loadable rather than not valid.
                SetLoadStatusToDevice(electricalLoadDevice, LoadStatus.InvalidConfiguration);
                return;
            }

            if (electricalLoad.IsPowerSupplyLoad)
            {
                // For power supply loads the SITOP selection is reconciled before validation. If
                // either the associated id property or the selected SITOP option is missing, the
                // power supply data is cleared and the current set to 0 A. Otherwise the model is
                // initialised from the selected article.
                var associatedSitopId = electricalLoadDevice.GetProperty(Constants.AssociatedSitopIdKey);
                var sitopDevice = graph.GetDevice(electricalLoad.DeviceId);

                var sitopOption = SitopGetHelpers.GetSelectedSitop(graph, sitopDevice);
                if (associatedSitopId == null || sitopOption == null)
                {
                    electricalLoad.PowerSupply.Name = string.Empty;
                    electricalLoad.PowerSupply.SelectedSitopDevice = new SitopProperties();
                    ((ElectricalLoadIecModel)electricalLoad).Current = 0.As(Unit.Ampere);
                }
                else
                {
                    SitopInitHelpers.InitPowerSupplyModel(graph, sitopOption.Article, electricalLoad, m_CultureProvider);
                }

                // The reconciled model is saved whether it was cleared or initialised.
                m_LoadDataProvider.SaveElectricalLoad(sitopDevice, electricalLoad);
            }

            // A Sinamics-controlled motor is kept consistent with its frequency converter. With no
            // converter found, the load is disconnected, its Sinamics data is replaced by an empty
            // model and saved. With a converter present, it is connected only when the line-side
            // current from the OCPD is still zero while the load current is not. For example, 0 A
            // line-side and 12 A load current triggers ConnectToLoad.
            if (electricalLoad.LoadType == CpdElectricalLoadType.MotorSinamicsControlled)
            {
                IReadOnlyDevice deviceForWriting = electricalLoad.Device;
                var connectedFrequencyConverterOldDeviceModel = m_SinamicsLoadHelper.GetConnectedFrequencyConverter(deviceForWriting);

                if (connectedFrequencyConverterOldDeviceModel == null)
                {
                    ElectricalLoadIecModel loadForDisconnection = (ElectricalLoadIecModel)electricalLoad;
                    m_SinamicsLoadHelper.DisconnectLoad(loadForDisconnection, graph);
                    loadForDisconnection.SinamicsLoad = new SinamicsLoadModel();
                    m_LoadDataProvider.SaveElectricalLoad(graph.GetWriter(deviceForWriting), electricalLoad);
                }
                else if (electricalLoad.SinamicsLoad.LineSideCurrentFromOcpd.IsZero() && !electricalLoad.Current.GetDouble(Unit.Ampere).IsZero())
                {
                    m_SinamicsLoadHelper.ConnectToLoad(electricalLoad, connectedFrequencyConverterOldDeviceModel, graph);
                }
            }

            // Runs after the repairs above, so the validator sees the defaulted power socket and
            // the current derived from it.
            ValidatePowerSocketDevice(graph, electricalLoad);

            LoadStatus loadStatus = m_LoadIecValidator.Validate(electricalLoad);
            SetLoadStatusToDevice(electricalLoadDevice, loadStatus);
        }

        private void SetLoadStatusToDevice(IReadOnlyDevice electricalLoadDevice, LoadStatus loadStatus)
        {
            // Ok maps to the Ok result, InvalidConfiguration to the not-loadable result, and every
            // other status to the device-specific not-valid result.
            var deviceStatusResult = loadStatus == LoadStatus.Ok ? DeviceStatusResult.Ok : loadStatus == LoadStatus.InvalidConfiguration ? GetLoadNotLoadableResult() : GetLoadNotValidResult(electricalLoadDevice);

            if (loadStatus == LoadStatus.Ok)
            {
                // Only a passing load clears the infeed-settings-changed status back to Ok.
                ResetInfeedSettingsChangedStatusToOk(electricalLoadDevice);
            }

            // The result is passed with its own Guid as the key.
            m_StatusCalculationService.UpdateResult(electricalLoadDevice, deviceStatusResult.Guid, deviceStatusResult);
        }

        private void ValidatePowerSocketDevice(IGraph graph, IElectricalLoadIec load)
        {
            // Only power socket loads are touched, and only when they have a power socket model
            // but no selected properties.
            if (!load.IsPowerSocketLoad) return;

            if (load.PowerSocket != null && load.PowerSocket.SelectedPowerSocketProperties == null)
            {
                // Defaults to the first 5SU power socket entry and derives the load current from
                // it before saving. The save is skipped when no load data provider was given.
                var properties = DeviceData5SU.PowerSockets.FirstOrDefault();
                load.PowerSocket.SelectedPowerSocketProperties = properties;
                PowerSocketHelper.SetLoadCurrent((ElectricalLoadIecModel)load);
                m_LoadDataProvider?.SaveElectricalLoad(graph.GetWriter(load.Device), load);
            }
        }
    }
}
