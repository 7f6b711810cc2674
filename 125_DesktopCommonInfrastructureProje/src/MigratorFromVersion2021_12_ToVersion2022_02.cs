/*
 * Upgrades axis groups, DC-link groups, line-module devices and motor-module devices to the
 * 2022.02 property layout, one pass each and in that order. Axis groups get fluctuation defaults
 * and a mapped FC mounting value; DC-link groups copy the line module type, and in one case a
 * derived voltage, from their first connected axis. Line modules without stored filters get a
 * default suitability filter, and one double motor module article per device is marked as primary.
 * The DC-link pass reads the axis PortfolioLineModule, AlmRegulationMode and voltage, none of
 * which the axis pass writes, so the two passes do not depend on each other's results.
 */
using LineModule = Shared.Common.DomainModel.Commons.Enums.LineModule;
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Converter.PlugIn.Types.LineModule;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.PlugIn;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    /// <inheritdoc />
    /// <summary>
    ///     Updates old axis portfolio: adds fluctuating DC-bus option as well as more detailed portfolio selection for
    ///     mounting the Frequency Converter (FC)
    ///     Updates old DC-Link groups: takes over line module type and supply voltage from the connected axis
    /// </summary>
    public class MigratorFromVersion2021_12_ToVersion2022_02 : IMigrationStep
    {
        /// <inheritdoc />
        public void DoMigration(IGraph graph)
        {
            // The graph must not be null; this is checked before any group is read.
            Precondition.IsNotNull(graph, nameof(graph));

            var axisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToArray();
            foreach (var axis in axisGroups)
            {
                UpdatePortfolioSelection(axis);
            }

            var dcLinks = graph.GetExtensibleGroups(DcLinkGroupType.GetInstance()).ToArray();
            foreach (var dcLink in dcLinks)
            {
                UpdateDcLink(graph, dcLink);
            }

            MigrateLineModuleFilters(graph);

            MigrateDoubleMotorModuleCopy(graph);
        }

        /// <inheritdoc />
        public void DoFinalizeMigration(IGraph graph)
        {
        }

        /// <summary>
        /// Uses only the first axis connection of the DC link; a link with no connection is left
        /// untouched. For a connected link the fluctuation flag is stored as false and the axis
        /// line module type is copied, a missing axis value becoming the enum default through
        /// GetValueOrDefault.
        /// </summary>
        private void UpdateDcLink(IGraph graph, IExtensibleGroup dcLink)
        {
            // the storage of the following properties is activated in the ParameterPivot with 2021.11.001, so restoring them (now) should not fail in migration
            var axisConnections = new LogicalConnectionWrapper(dcLink, LogicalConnectionGuids.DcLinkAxisConnection).GetConnections().ToList();
            if (axisConnections.Any())
            {
                SerializationHelperCommons.StoreBool(dcLink, "DCLinkFluctuationEnabled", false);
                var axisId = axisConnections.FirstOrDefault().Target.Id;
                var axis = graph.GetExtensibleGroup(axisId);
                var lineModule = SerializationHelperCommons.RestoreEnum<LineModule>(axis, "PortfolioLineModule").GetValueOrDefault();
                SerializationHelperCommons.StoreEnum(dcLink, "DCLinkLineModuleType", lineModule);
                var regulationMode = SerializationHelperCommons.RestoreEnum<AlmRegulationMode>(axis, "AlmRegulationMode");
                var voltage = SerializationHelperCommons.RestoreNumericInputValue(axis, "PermanentlyDivergentSupplyVoltage", UnitGroupId.Voltage, 10, 900);
                // A voltage is derived only for an Active line module in Smart regulation with a
                // stored voltage; every other combination leaves DCLinkVoltageFromConverter unset.
                if (lineModule == LineModule.Active
                    && regulationMode.HasValue
                    && regulationMode.Value == AlmRegulationMode.Smart
                    && voltage.DomainValue.HasValue)
                {
                    // Stores the supply voltage times 1.3, so a stored 400 becomes 520.
                    SerializationHelperCommons.StoreDouble(dcLink, "DCLinkVoltageFromConverter", voltage.DomainValue.Value.Value * 1.3);
                }
            }
        }

        /// <summary>
        ///     Adds possible new features to an axis which can be found in the Portfolio selection.
        /// </summary>
        private void UpdatePortfolioSelection(IExtensibleGroup axis)
        {
            // store false, because GUI has a checkbox for Fluctuations and percentage box
            SerializationHelperCommons.StoreBool(axis, "Fluctoations", false);
            // Written on every axis, so fluctuation starts switched off with a percentage of 15.
            SerializationHelperCommons.StoreInt(axis, "FluctionsPercent", 15);

            var stored = SerializationHelperCommons.RestoreEnum<V2021_12VersionObjects.PortfolioFcMounting>(axis, "FcMounting");
            // WallMountedSystem is the result for any stored value other than the two handled
            // below, including a missing one.
            var newValue = Shared.Common.DomainModel.Commons.Enums.PortfolioFcMounting.WallMountedSystem;
            if (stored == V2021_12VersionObjects.PortfolioFcMounting.WallMounted)
            {
                newValue = Shared.Common.DomainModel.Commons.Enums.PortfolioFcMounting.WallMounted;
            }

            else if (stored == V2021_12VersionObjects.PortfolioFcMounting.MotorOrWallMounted)
            {
                // For MotorOrWallMounted the result depends on the axis's rotary motor device: its
                // InverterMounting maps MotorMounted to MotorMountedSystem, WallMounted to
                // WallMountedSystem and ControlCabinet to Irrelevant, with WallMountedSystem for
                // any other or missing value; an axis without a rotary motor device gets
                // MotorMountedSystem.
                var rotMot = axis.GetDevices().FirstOrDefault(d => d.DeviceType.DeviceTypeId == Guids4Plugin.RotaryMotorDeviceTypeId.ToString());
                if (rotMot != null)
                {
                    var inverterMounting = SerializationHelperCommons.RestoreEnum<InverterMounting>(rotMot, "InverterMounting");
                    if (inverterMounting.HasValue)
                    {
                        switch (inverterMounting)
                        {
                            case InverterMounting.MotorMounted:
                                newValue = Shared.Common.DomainModel.Commons.Enums.PortfolioFcMounting.MotorMountedSystem;
                                break;
                            case InverterMounting.WallMounted:
                                newValue = Shared.Common.DomainModel.Commons.Enums.PortfolioFcMounting.WallMountedSystem;
                                break;
                            case InverterMounting.ControlCabinet:
                                newValue = Shared.Common.DomainModel.Commons.Enums.PortfolioFcMounting.Irrelevant;
                                break;
                            default:
                                newValue = Shared.Common.DomainModel.Commons.Enums.PortfolioFcMounting.WallMountedSystem;
                                break;
                        }
                    }
                    else
                    {
                        newValue = Shared.Common.DomainModel.Commons.Enums.PortfolioFcMounting.WallMountedSystem;
                    }
                }
                else
                {
                    newValue = Shared.Common.DomainModel.Commons.Enums.PortfolioFcMounting.MotorMountedSystem;
                }
            }

            // FcMounting is overwritten on every axis, so the stored V2021_12 value is replaced by
            // the new enum.
            SerializationHelperCommons.StoreEnum(axis, "FcMounting", newValue);
        }

        /// <summary>
        ///     Stores a default suitability filter for line modules whose filters are missing
        /// </summary>
        private void MigrateLineModuleFilters(IGraph graph)
        {
            // The same criteria list instances are passed to every device that needs filters: a
            // selection on ID_Suitability accepting ID_suitable, with no range and no text
            // criteria.
            var list = new List<SelectionFilterCriteria>();
            var rangeFilterCriteria = new List<RangeFilterCriteria>();
            var selectionFilterCriteria = new List<string>
            {
                "ID_suitable"
            };
            list.Add(new SelectionFilterCriteria("ID_Suitability", selectionFilterCriteria));

            // LineModules
            foreach (var lineModuleDevice in graph.GetDevices().Where(d => d.DeviceType.Equals(LineModuleDeviceType.GetInstance())))
            {
                // Filters are restored and stored through the graph's writer for the device.
                var device = graph.GetWriter(lineModuleDevice);
                var filters = FilterSerializationHelper.RestoreFilters(device);

                // A device is written only when its selection or range filter is missing; existing
                // filters stay as they are.
                if (filters.SelectionFilter == null || filters.RangeFilter == null)
                {
                    FilterSerializationHelper.StoreFilters(device, list, rangeFilterCriteria, new List<PureTextFilterCriteria>());
                }
            }
        }

        /// <summary>
        ///     Sets IsPrimaryArticle property on article of double copropagation motor module with MLFB string
        /// </summary>
        private void MigrateDoubleMotorModuleCopy(IGraph graph)
        {
            var motorModuleDevices = graph.GetDevices().Where(d => d.DeviceType.Equals(MotorModuleDeviceType.GetInstance()));
            foreach (var motorModule in motorModuleDevices)
            {
                // Takes the device's first MotorModule container and, among its articles whose
                // Mlfb starts with 6SL3120-2, the first without an isPrimaryArticle value; a
                // device lacking such a container or article yields null and is skipped.
                var containerMotorModule = motorModule.GetContainers().FirstOrDefault(c => c.ContainerType == "MotorModule")
                                                      ?.GetArticles()
                                                      ?.Where(y => y.Mlfb.StartsWith("6SL3120-2"))
                                                      .FirstOrDefault(x => string.IsNullOrEmpty(x.GetProperty("isPrimaryArticle")));
                if (containerMotorModule != null)
                {
                    // Marks at most one article per device; an article already marked is passed
                    // over, so the next unmarked match is the one chosen.
                    SerializationHelperCommons.StoreString(containerMotorModule, "isPrimaryArticle", "1");
                }
            }
        }
    }
}
