using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.PmdDataLib.Common;

using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Plugin.Product.LoadFeeder;


namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.feeder.Common
{
    /// <summary>
    /// The iec single device creation helper
    /// </summary>
    public class IecSingleDeviceCreationHelper
    {
        #region Fields

        /// <summary>
        /// The m_ feeder devices creator iec
        /// </summary>
        protected readonly IFeederDevicesCreatorIec m_FeederDevicesCreatorIec;

        /// <summary>
        /// The m_ services
        /// </summary>
        protected readonly ICpdServiceContainer m_Services;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IecSingleDeviceCreationHelper"/> class.
        /// </summary>
        /// <param name="services">The services.</param>
        /// <param name="feederDevicesCreatorIec">The feeder devices creator iec.</param>
        public IecSingleDeviceCreationHelper(ICpdServiceContainer services, IFeederDevicesCreatorIec feederDevicesCreatorIec)
        {
            m_Services = services;
            m_FeederDevicesCreatorIec = feederDevicesCreatorIec;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Creates the devices.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <param name="allResults">All results.</param>
        /// <param name="feeder">The feeder.</param>
        /// <param name="load">The load.</param>
        /// <param name="infeed">The infeed.</param>
        /// <param name="graph">The graph.</param>
        public virtual void CreateDevices(IDeviceFilterResult result, IReadOnlyList<IDeviceFilterResult> allResults, IFeederIec feeder, IElectricalLoadIec load, IInfeedIec infeed,
            IGraph graph)
        {
            ArgumentValidator.AssertNotNull(() => feeder);
            ArgumentValidator.AssertNotNull(() => load);
            ArgumentValidator.AssertNotNull(() => infeed);
            ArgumentValidator.AssertNotNull(() => graph);

            var controlGroup = feeder.ControlDevicesGroup;
            // A null result sets the status to Failed but leaves the existing devices in place,
            // unlike the direct online helper, which deletes them.
            if (result is not null)
            {
                // The feeder is updated before the devices are created, so the creator sees the
                // new MLFB and protection type.
                UpdateFeeder(feeder, result);

                m_FeederDevicesCreatorIec.CreateDevicesForUserDefinedLoadResult(feeder, infeed, result, graph);
                // All candidate MLFBs are stored as one ';'-separated string on the short-circuit
                // protection device; two results give, for example, "A;B". allResults must not be
                // null here.
                graph.GetWriter(feeder.ShortCircuitProtectionDevice.Device).SetProperty(Constants.MlfbResults, string.Join(';', allResults.Select(s => Mlfb.Format(s.Mlfb))));
                m_Services.Backend.StatusCalculationService.UpdateResult(controlGroup, CableDimensioningProjectTreeStatus.CalculationGuid, CableDimensioningProjectTreeStatus.Ok);
            }
            else
            {
                m_Services.Backend.StatusCalculationService.UpdateResult(controlGroup, CableDimensioningProjectTreeStatus.CalculationGuid, CableDimensioningProjectTreeStatus.Failed);
            }
        }

        /// <summary>
        /// Updates the feeder.
        /// </summary>
        /// <param name="feeder">The feeder.</param>
        /// <param name="result">The result.</param>
        /// <exception cref="System.ArgumentNullException">
        /// feeder
        /// or
        /// result
        /// </exception>
        protected virtual void UpdateFeeder(IFeederIec feeder, IDeviceFilterResult result)
        {
            if (feeder == null) throw new ArgumentNullException(nameof(feeder));

            if (result == null) throw new ArgumentNullException(nameof(result));

            // The Icu breaking capacity is the catalogue's kA number; it is stored in amperes.
            feeder.LoadFeederShortCircuitCurrentRating = Cyravex.Shared.Units.ValueWithUnit.Create(result.BreakingCapacityIcu * 1000, Cyravex.Shared.Units.Unit.Ampere);
            feeder.UserDefinedConfig.ShortCircuitProtectionDeviceMlfb = result.Mlfb;
            // Only the SirisProtRe product group gives Reparametered3VA; every other group,
            // including an unknown one, gives Defined3VA.
            if (result.ProductGroup == PmdProductGroup.Pmd3VA)
            {
                feeder.ProtectionType = ProtectionType.Reparametered3VA;
            }
            else
            {
                feeder.ProtectionType = ProtectionType.Defined3VA;
            }
        }

        #endregion Methods
    }
}
