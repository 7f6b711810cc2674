/*
 * Migrates feeders of projects saved before version 2025.06. NeedsMigration decides from the
 * source version alone, and Migrate then walks every feeder returned by the main circuit
 * environment. Feeders that pass Has5SYor5SUor5SV may get tripping class C raised to D. They then
 * get their device selection rerun through a helper chosen by load kind, and their control devices
 * group is queued for a version update. Other feeders with a fuse device get the fuse's MLFB
 * validation regex replaced by an exact match on its current order number, but only when the old
 * regex rejects that number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers;

namespace Siemens.Dalrilin.CPD.Product.Project.Migrator
{
    /// <summary>
    /// This migrator migrates feeders for I.ALU-250094
    /// 1.Feeder with 5SY or 5SU load device and loadConfig is 102 have also to change the trippingClass in LoadConfig to 102 because in the past this was not set
    /// 2.Feeder with 5SY or 5SU or 5SV have to change the device selection to use new filter implementation for I.ALU-248240.
    /// 3.Feeder with Fuse add the MlfbValidation property dependent on the current Fuse Device so there is no ersetzen
    /// </summary>
    public class BeforeFp6_4_Upd9Migrator : IProjectMigrator
    {
        /// <summary>
        /// Last version of the application at the time of this migrator.
        /// </summary>
        public Version TstVersionAtFp6_4Upd9 { get; } = new Version("2025.06");

        /// <summary>
        /// Supplies the feeders, their infeeds and the save operation used by Migrate.
        /// </summary>
        private readonly ICpdMainCircuitEnvironmentIec m_MainCircuitEnvironmentIec;
        /// <summary>
        /// The three selection helpers are picked per feeder by Recalculate5SY5SU5SVFeeder
        /// according to the associated load's kind.
        /// </summary>
        private readonly IIecDeviceSelectionHelper<IReadOnlyList<IDeviceFilterResult>> m_UserDefinedLoadDeviceSelectionHelper;
        private readonly IIecDeviceSelectionHelper<IReadOnlyList<IDeviceFilterResult>> m_PowerSupplyDeviceSelectionHelper;
        private readonly IIecDeviceSelectionHelper<IReadOnlyList<IDeviceFilterResult>> m_PowerSocketDeviceSelectionHelper;

        /// <summary>
        /// Constructor
        /// </summary>
        public BeforeFp6_4_Upd9Migrator(ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec,
            ICpdBackendServiceContainer cpdBackendServices)
            : this(mainCircuitEnvironmentIec,
                new UserDefinedIecDeviceSelectionHelper(cpdBackendServices),
                new PowerSupplyIecDeviceSelectionHelper(cpdBackendServices),
                new PowerSocketIecDeviceSelectionHelper(cpdBackendServices))
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public BeforeFp6_4_Upd9Migrator(ICpdMainCircuitEnvironmentIec mainCircuitEnvironmentIec,
            IIecDeviceSelectionHelper<IReadOnlyList<IDeviceFilterResult>> userDefinedLoadDeviceSelectionHelper,
            IIecDeviceSelectionHelper<IReadOnlyList<IDeviceFilterResult>> powerSupplyDeviceSelectionHelper,
            IIecDeviceSelectionHelper<IReadOnlyList<IDeviceFilterResult>> powerSocketDeviceSelectionHelper)
        {
            // No null checks are made here, so a null helper only fails later when
            // Recalculate5SY5SU5SVFeeder selects it.
            m_MainCircuitEnvironmentIec = mainCircuitEnvironmentIec;
            m_UserDefinedLoadDeviceSelectionHelper = userDefinedLoadDeviceSelectionHelper;
            m_PowerSupplyDeviceSelectionHelper = powerSupplyDeviceSelectionHelper;
            m_PowerSocketDeviceSelectionHelper = powerSocketDeviceSelectionHelper;
        }

        /// <inheritdoc />
        public VersionMigrationNeededResult NeedsMigration(IReadOnlyGraph graph, Version sourceVersion)
        {
            ArgumentValidator.AssertNotNull(graph, nameof(graph));
            var needsMigration = false;

            // Version compares component by component, so a 2025.4 source is older and migrates,
            // while 2025.06 itself does not.
            if (sourceVersion < TstVersionAtFp6_4Upd9)
            {
                needsMigration = true;
            }

            return new VersionMigrationNeededResult { NeedsMigration = needsMigration };
        }

        /// <inheritdoc />
        public void Migrate(IGraph graph, ICollection<IPropertyContainer> objectsToUpdateVersionInfo)
        {
            ArgumentValidator.AssertNotNull(graph, nameof(graph));
            ArgumentValidator.AssertNotNull(objectsToUpdateVersionInfo, nameof(objectsToUpdateVersionInfo));

            foreach (var feeder in m_MainCircuitEnvironmentIec.GetFeeders(graph))
            {
                // The fuse branch is reached only for feeders that fail this check, so a feeder is
                // never migrated by both branches.
                if (Has5SYor5SUor5SV(feeder))
                {
                    // Only the first infeed of the feeder's load feeder group is used; it is null
                    // when the group has none and is passed on to device selection as is.
                    var infeed = m_MainCircuitEnvironmentIec
                        .GetInfeeds(feeder.LoadFeederGroup)
                        .FirstOrDefault();

                    // The null-conditional makes a missing UserDefinedConfig skip the tripping
                    // class change instead of throwing.
                    if (feeder.UserDefinedConfig?.ShortCircuitProtectionDeviceType == ShortCircuitProtectionDeviceType.None
                        && feeder.UserDefinedConfig.TrippingClass == TrippingCharacteristicClass.C)
                    {
                        // The feeder is saved right away so the changed tripping class is in the
                        // graph before device selection is rerun.
                        feeder.UserDefinedConfig.TrippingClass = TrippingCharacteristicClass.D;
                        m_MainCircuitEnvironmentIec.SaveFeeder(feeder, graph);
                    }

                    Recalculate5SY5SU5SVFeeder(feeder, infeed, graph);
                    // The control devices group is queued whenever this branch runs, even if the
                    // tripping class was left unchanged.
                    objectsToUpdateVersionInfo.Add(graph.GetWriter(feeder.ControlDevicesGroup));
                }
                else if (feeder.FuseDevice?.Device != null)
                {
                    var oldMlfbValidationRegex = feeder.FuseDevice?.Device?.GetProperty(Constants.MlfbValidationRegexKey);
                    // An empty or missing regex leaves the fuse untouched, as does an existing
                    // regex that already matches the order number.
                    if (!string.IsNullOrEmpty(oldMlfbValidationRegex) && !Regex.IsMatch(feeder.FuseDevice.OrderNumber, oldMlfbValidationRegex))
                    {
                        // The order number is wrapped in ^ and $, so the stored pattern accepts
                        // only that exact string.
                        graph
                            .GetWriter(feeder.FuseDevice.Device)
                            .SetProperty(Constants.MlfbValidationRegexKey, "^" + feeder.FuseDevice.OrderNumber + "$");
                    }
                }
            }
        }

        private static bool Has5SYor5SUor5SV(IFeederIec feeder)
        {
            // These two load types are excluded before their configs are read, so they never enter
            // the recalculation branch.
            if (feeder.AssociatedLoad.LoadType == CpdElectricalLoadType.UserDefinedLoad
                || feeder.AssociatedLoad.LoadType == CpdElectricalLoadType.MotorSinamicsControlled)
                return false;

            // Power socket load type have dependent on new Backend ExportCurves another feeder config key, also changed in #I.EMT-238489 that the power socket retrived 5SY
            var shortCircuitProtectionDeviceType = feeder.AssociatedLoad.IsPowerSocketLoad
                ? feeder.PowerSocketConfig.ShortCircuitProtectionDeviceType
                : feeder.UserDefinedConfig.ShortCircuitProtectionDeviceType;

            return shortCircuitProtectionDeviceType == ShortCircuitProtectionDeviceType.None
                   || shortCircuitProtectionDeviceType == ShortCircuitProtectionDeviceType.MiniatureCircuitBreaker_5SY;
        }

        /// <summary>
        /// If the load is none of the three kinds, no helper is chosen and the feeder keeps its
        /// stored results.
        /// </summary>
        private void Recalculate5SY5SU5SVFeeder(IFeederIec feeder, IInfeedIec infeed, IGraph graph)
        {
            IIecDeviceSelectionHelper<IReadOnlyList<IDeviceFilterResult>> deviceSelectionHelper = null;

            if (feeder.AssociatedLoad.IsUserDefinedLoad)
            {
                deviceSelectionHelper = m_UserDefinedLoadDeviceSelectionHelper;
            }
            else if (feeder.AssociatedLoad.IsPowerSupplyLoad)
            {
                deviceSelectionHelper = m_PowerSupplyDeviceSelectionHelper;
            }
            else if (feeder.AssociatedLoad.IsPowerSocketLoad)
            {
                deviceSelectionHelper = m_PowerSocketDeviceSelectionHelper;
            }

            if (deviceSelectionHelper != null)
            {
                // The out value of SelectDevices is discarded; only the returned filter results
                // are stored.
                var deviceSelectionResult = deviceSelectionHelper
                    .SelectDevices(feeder, feeder.AssociatedLoad, infeed, out _);

                // Each result's MLFB is formatted and joined with semicolons, so two results A and
                // B are written as "A;B" on the short-circuit protection device.
                graph
                    .GetWriter(feeder.ShortCircuitProtectionDevice.Device)
                    .SetProperty(Constants.MlfbResults, string.Join(';', deviceSelectionResult.Select(s => Mlfb.Format(s.Mlfb))));
            }
        }
    }
}
