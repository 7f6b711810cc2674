/*
 * Migrates a saved project graph from the 2024-04 format to the 2024-05 format. DoMigration runs a
 * fixed chain of in-place edits on the graph. It renames manufacturer and motor device names,
 * removes a leftover line-module flag, and merges the gearbox and motor series options stored as
 * JSON on each axis group. It also writes a default combi filter for each line module and removes
 * the legacy product-series selection filter from motors. That filter lives in flat,
 * index-suffixed properties, so the private helpers read it into a list, delete every old key and
 * write the shorter list back.
 */
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Converter.PlugIn.Types.LineModule;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons.ProductFilter;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Desktop.Axis.PlugIn.Types.AxisGroup;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    /// <summary>
    /// The migrator for migrating from version 2024-04 to 2024-05
    /// </summary>
    public sealed class MigratorFromVersion2024_04_ToVersion2024_05 : IMigrationStep
    {
        /// <summary>
        /// Maps gearbox series ids to the option name they migrate to. Both keys share one name, so
        /// options holding either id end up merged into one option.
        /// </summary>
        private readonly Dictionary<int, string> _gearboxDictionary = new Dictionary<int, string>
        {
            { 1000, "Innomotics" },
            { 1001, "Innomotics" }
        };

        /// <summary>
        /// Maps motor series ids to their new option name. Many ids share a name, which is what
        /// lets MigratePortfolioMotorSeries fold several old options into one.
        /// </summary>
        private readonly Dictionary<int, string> _motorseriesDictionary = new Dictionary<int, string>
        {
            { 200, "Innomotics GP/SD 1LE1 - IEC - asynchronous" },
            { 201, "Innomotics GP/SD 1LE1 - IEC - asynchronous" },
            { 202, "Innomotics GP/SD 1LE1 - IEC - asynchronous" },
            { 209, "Innomotics GP/SD 1LE1 - IEC - asynchronous" },
            { 210, "Innomotics GP/SD 1LE1 - IEC - asynchronous" },
            { 203, "Innomotics GP/SD 1LE1 - Eagle Line - asynchronous" },
            { 204, "Innomotics GP/SD 1LE1 - Eagle Line - asynchronous" },
            { 205, "Innomotics GP/SD 1LE1 - Eagle Line - asynchronous" },
            { 206, "Innomotics GP/SD 1LE1 - APAC Line - asynchronous" },
            { 207, "Innomotics GP/SD 1LE1 - APAC Line - asynchronous" },
            { 208, "Innomotics GP/SD 1LE1 - APAC Line - asynchronous" },
            { 211, "Innomotics GP/SD VSD10-Line - asynchronous" },
            { 212, "Innomotics GP/SD VSD10-Line - asynchronous" },
            { 215, "Innomotics GP/SD VSD4000-Line - reluctance" },
            { 216, "Innomotics GP/SD VSD4000-Line - reluctance" },
            { 225, "Innomotics SD 1LE5 - asynchronous" },
            { 226, "Innomotics SD 1LE5 - asynchronous" },
            { 227, "Innomotics SD 1LE5 - asynchronous" },
            { 228, "Innomotics SD 1LE5 - asynchronous" },
            { 229, "Innomotics SD 1LE5 - asynchronous" },
            { 230, "Innomotics SD 1LE5 - asynchronous" },
            { 250, "Innomotics 2KJ3  - IEC - geared motors - asynchronous" },
            { 251, "Innomotics 2KJ3  - IEC - geared motors - asynchronous" },
            { 253, "Innomotics 2KJ3  - Eagle Line - geared motors - asynchronous" },
            { 254, "Innomotics 2KJ3  - Eagle Line - geared motors - asynchronous" },
            { 255, "Innomotics 2KJ3 - geared motors - reluctance" },
            { 550, "Innomotics DP 1PC13 - crane motors - asynchronous" },
            { 551, "Innomotics DP 1PC13 - crane motors - asynchronous" },
            { 590, "Innomotics 2KJ3 - explosion-protected geared motors - asynchronous" },
            { 591, "Innomotics 2KJ3 - explosion-protected geared motors - asynchronous" },
            { 595, "Innomotics 2KJ3 - explosion-protected geared motors - asynchronous" },
            { 596, "Innomotics 2KJ3 - explosion-protected geared motors - asynchronous" },
            { 600, "Innomotics 2KJ8 - geared motors - asynchronous" },
            { 601, "Innomotics 2KJ8 - geared motors - asynchronous" },
            { 610, "Innomotics 2KJ8 - geared motors - reluctance" },
            { 611, "Innomotics 2KJ8 - geared motors - reluctance" },
            { 620, "Innomotics 2KJ3 - Converter World Motor - geared motors - asynchronous" },
            { 238, "Innomotics XP 1MB1 - explosion-protected motors - asynchronous" },
            { 243, "Innomotics XP 1MB1 - explosion-protected motors - asynchronous" },
            { 244, "Innomotics XP 1MB1 - explosion-protected motors - asynchronous" },
            { 245, "Innomotics XP 1MB1 - explosion-protected motors - asynchronous" },
            { 500, "Innomotics XP 1MB1 - explosion-protected motors - asynchronous" },
            { 501, "Innomotics XP 1MB1 - explosion-protected motors - asynchronous" },
            { 502, "Innomotics XP 1MB1 - explosion-protected motors - asynchronous" },
            { 520, "Innomotics XP 1MB1 - explosion-protected motors - asynchronous" },
            { 521, "Innomotics XP 1MB1 - explosion-protected motors - asynchronous" },
            { 522, "Innomotics XP 1MB1 - explosion-protected motors - asynchronous" },
            { 540, "Innomotics XP 1MB1 - explosion-protected motors - asynchronous" },
            { 541, "Innomotics XP 1MB1 - explosion-protected motors - asynchronous" },
            { 542, "Innomotics XP 1MB1 - explosion-protected motors - asynchronous" },
            { 239, "Innomotics XP 1MB5 - explosion-protected motors - asynchronous" },
            { 240, "Innomotics XP 1MB5 - explosion-protected motors - asynchronous" },
            { 241, "Innomotics XP 1MB5 - explosion-protected motors - asynchronous" },
            { 242, "Innomotics XP 1MB5 - explosion-protected motors - asynchronous" }
        };

        /// <summary>
        /// Keyed by the first four characters of an article's order number. Some keys end in a
        /// colon, so that colon must be the fourth character of the order number for a match. The
        /// value is written to the article as its manufacturer name.
        /// </summary>
        private readonly Dictionary<string, string> _mlfbs2Manufacturers = new Dictionary<string, string>
        {
            { "1LE1", ManufacturerNameInnomotics }, { "1LE5", ManufacturerNameInnomotics }, { "1MB1", ManufacturerNameInnomotics }, { "1MB5", ManufacturerNameInnomotics }, { "1FP1", ManufacturerNameInnomotics }, { "1PC1", ManufacturerNameInnomotics }, { "2KJ3", ManufacturerNameInnomotics }, { "2KJ8", ManufacturerNameInnomotics },
            { "GXK:", "Michael Koch GmbH" }, { "KOC:", "Michael Koch GmbH" },
            { "JJY:", "HEINE Resistors GmbH / Microelettrica Scientifica S.p.A" },
            { "JTA:", "mdexx Magnetronic Devices s.r.o" }
        };

        /// <summary>
        /// Order-number prefixes whose motors lose the legacy product-series filter in
        /// RemoveFilterForMotorProductSeries.
        /// </summary>
        private readonly List<string> _innomoticsMlfbs = ["1LE1", "1LE5", "1MB1", "1MB5", "1FP1", "1PC1", "2KJ3", "2KJ8"];

        /// <summary>
        /// Only article containers whose ContainerType is one of these strings get their
        /// manufacturer names rewritten.
        /// </summary>
        private static List<string> relevantContainerTypes = new List<string> { "Motor", "AdapterGearbox", "Inverter" };

        /// <summary>
        /// Axis-group property keys whose values are JSON arrays of PossibleOptionBase.
        /// </summary>
        private const string GearboxOptionsProperty = "GearboxOptions";
        private const string MotorOptionsProperty = "MotorOptions";
        
        /// <summary>
        ///     ShownProperty in the <see cref="IArticle" /> and <see cref="IArticleContainer" />
        /// </summary>
        public const string ManufacturerNameProperty = "ManufacturerName";

        private const string ManufacturerNameInnomotics = "Innomotics GmbH";
        private const string DeviceNameSimogear = "SIMOGEAR";
        private const string DeviceNameSimoticsGP = "SIMOTICS GP";
        private const string DeviceNameSimoticsSD = "SIMOTICS SD";
        private const string DeviceNameSimoticsDP = "SIMOTICS DP";
        private const string DeviceNameSimoticsXP = "SIMOTICS XP";
        /// <summary>
        /// Legacy device string keys: the first holds a product-family name that gets renamed, the
        /// second holds the base-type order number used to pick motors for filter removal.
        /// </summary>
        private const string LegacyMotorPropName_ProductFamilyBasetype = "ProdFam_Basetype";
        private const string PropertyOrderNumberBaseTypeLegacy = "OrdNmb_Basetype";
       
        /// <summary>
        /// CriteriaId of the selection filter that DeleteSelectionFilterProductSeries removes.
        /// </summary>
        private const string FilterID_ProductSeriesLegacy = "ID_ProductSeries";

        /// <summary>
        /// Stems of the flat filter layout: a count key, then per criterion i the keys Id_i and
        /// SelectionsCount_i, and per selected value j the key Selection_i_j. For example, the
        /// second value of the first criterion is stored under SelectFilterSelection_0_1.
        /// </summary>
        public const string SelectionFilterCriteriaCountLegacy = "SelectFilterCriteriaCount";
        public const string SelectionFilterCriteriaIdLegacy = "SelectFilterCriteriaId";
        public const string SelectionFilterSelectedItemCountLegacy = "SelectFilterSelectionsCount";
        public const string SelectionFilterSelectedItemLegacy = "SelectFilterSelection";

        /// <summary>
        /// Entry point of the step. It throws via Precondition on a null graph, then runs each
        /// sub-migration once, in this order, directly on the graph.
        /// </summary>
        public void DoMigration(IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));
            MigrateManufacturerNames(graph);
            MigrateMotorDeviceNames(graph);
            Remove24vWorkarounds(graph);
            MigratePortfolioGearboxSeries(graph);
            MigratePortfolioMotorSeries(graph);
            InitializeDefaultCombiFilters(graph);
            RemoveFilterForMotorProductSeries(graph);
        }
        /// <summary>
        /// For every axis group, deserializes the gearbox options and renames any option that holds
        /// a mapped series id. Options that then share a name are merged, and the result is written
        /// back. Example: options A [1000] and B [1001] both take the mapped name. A is added
        /// first; B then replaces it with one option holding [1000, 1001] and A's IsChecked.
        /// </summary>
        private void MigratePortfolioGearboxSeries(IGraph graph)
        {
            var axisTrees = graph.GetExtensibleGroups(AxisGroupType.GetInstance());

            foreach (var axisTree in axisTrees)
            {
                var list = JsonConvert.DeserializeObject<List<PossibleOptionBase>>(axisTree.GetProperty(GearboxOptionsProperty))!;
                var targetOptions = new List<PossibleOptionBase>();
                var serializer = new BaseListSerializer<PossibleOptionBase>();

                foreach (var option in list)
                {
                    // Intersect keeps the order of the option's own SeriesIds, so when several
                    // mapped ids are present, the first one listed in the option decides the name.
                    var ids = option.SeriesIds.Intersect(_gearboxDictionary.Keys);
                    if (ids.Any())
                    {
                        option.Name = _gearboxDictionary[ids.First()];
                    }

                    // Names are compared with ordinal string equality. An option with no mapped id
                    // keeps its old name, and it still merges with any option of the same name.
                    var existing = targetOptions.FirstOrDefault(x => x.Name == option.Name);
                    if (existing == null)
                    {
                        targetOptions.Add(option);
                    }
                    else
                    {
                        // The merged option takes the union of both id lists, sorted ascending,
                        // keeps the earlier option's IsChecked, and is appended while the earlier
                        // entry is removed. A merged option therefore moves to the end of the
                        // list.
                        var mergedIds = existing.SeriesIds.Union(option.SeriesIds).ToList();
                        mergedIds.Sort();
                        targetOptions.Add(new PossibleOptionBase(option.Name, mergedIds, existing.IsChecked));
                        targetOptions.Remove(existing);
                    }
                }

                // The BaseListSerializer instance is passed to Json.NET as a converter, so the
                // list is written in that serializer's format rather than Json.NET's default one.
                string serialized = JsonConvert.SerializeObject(targetOptions, serializer);
                axisTree.SetProperty(GearboxOptionsProperty, serialized);
            }
        }

        /// <summary>
        /// Does the same rename-and-merge pass as the gearbox migration, on the MotorOptions
        /// property, using the motor series map. Any change to the merge rules has to be made in
        /// both methods.
        /// </summary>
        private void MigratePortfolioMotorSeries(IGraph graph)
        {
            var axisTrees = graph.GetExtensibleGroups(AxisGroupType.GetInstance());

            foreach (var axisTree in axisTrees)
            {
                var list = JsonConvert.DeserializeObject<List<PossibleOptionBase>>(axisTree.GetProperty(MotorOptionsProperty))!;
                var targetOptions = new List<PossibleOptionBase>();
                var serializer = new BaseListSerializer<PossibleOptionBase>();

                foreach (var option in list)
                {
                    var ids = option.SeriesIds.Intersect(_motorseriesDictionary.Keys);
                    if (ids.Any())
                    {
                        option.Name = _motorseriesDictionary[ids.First()];
                    }

                    var existing = targetOptions.FirstOrDefault(x => x.Name == option.Name);
                    if (existing == null)
                    {
                        targetOptions.Add(option);
                    }
                    else
                    {
                        var mergedIds = existing.SeriesIds.Union(option.SeriesIds).ToList();
                        mergedIds.Sort();
                        targetOptions.Add(new PossibleOptionBase(option.Name, mergedIds, existing.IsChecked));
                        targetOptions.Remove(existing);
                    }
                }

                string serialized = JsonConvert.SerializeObject(targetOptions, serializer);
                axisTree.SetProperty(MotorOptionsProperty, serialized);
            }
        }

        /// <summary>
        /// Finds line-module devices by comparing the device type's id string with the plug-in's
        /// line-module type id. It removes the BaseTypeCreatedFor24V flag wherever one was stored.
        /// </summary>
        private static void Remove24vWorkarounds(IGraph graph)
        {
            var deviceTypeId = Guids4Plugin.LineModuleDeviceTypeId.ToString();
            var lineModuleDevices = graph
                .GetDevices()
                .Where(x => x.DeviceType.DeviceTypeId == deviceTypeId)
                .ToArray();

            foreach (var lineModuleDevice in lineModuleDevices)
            {
                bool? workaroundChosen = lineModuleDevice.RestoreBool("BaseTypeCreatedFor24V");
                // RestoreBool gives null when no value is stored. Deletion is attempted only for
                // devices that actually carry the flag, whether it is true or false.
                if (workaroundChosen.HasValue)
                {
                    lineModuleDevice.DeleteBool("BaseTypeCreatedFor24V");
                }
            }
        }

        /// <summary>
        /// Second phase of IMigrationStep. This step finishes all its work in DoMigration, so
        /// nothing is left to do here.
        /// </summary>
        public void DoFinalizeMigration(IGraph graph)
        {
            // no code needed
        }

        /// <summary>
        /// Stamps the manufacturer name on each article in the relevant containers. The name is
        /// looked up by the first four characters of the article's order number. Articles with no
        /// matching prefix are left unchanged.
        /// </summary>
        internal void MigrateManufacturerNames(IGraph graph)
        {
            var relevantContainers = graph.GetArticleContainers().Where(x => relevantContainerTypes.Contains(x.ContainerType));

            foreach (var container in relevantContainers)
            {
                // The length check comes before the range slice, so order numbers shorter than
                // four characters are skipped instead of throwing.
                var articles = container?.GetArticles().Where(x => x.Mlfb.Length >= 4 && _mlfbs2Manufacturers.ContainsKey(x.Mlfb[..4])).ToList();

                foreach (var article in articles!)
                {
                    article.StoreString(ManufacturerNameProperty, _mlfbs2Manufacturers[article.Mlfb[..4]]);
                }
            }
        }

        /// <summary>
        /// Applies to rotary-motor and drive-system devices. It rewrites the device name and the
        /// legacy product-family string, swapping the old brand words in the constants for the new
        /// name, matched case-insensitively.
        /// </summary>
        internal void MigrateMotorDeviceNames(IGraph graph)
        {
            //Simogear      -> Innomotics
            //Simotics xyz  -> Innomotics
            foreach (var device in graph.GetDevices().Where(x => x.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()) || x.DeviceType.Equals(DriveSystemDeviceType.GetInstance())))
            {
                var deviceName = device.GetName();
                // The first constant is checked first, and the checks are joined by else-if, so a
                // name matching it is not also run through the second replacement.
                if (deviceName.Contains(DeviceNameSimogear, StringComparison.OrdinalIgnoreCase))
                {
                    device.SetName(deviceName.Replace(DeviceNameSimogear, "Innomotics", StringComparison.OrdinalIgnoreCase));
                }
                else if (deviceName.Contains(DeviceNameSimoticsGP, StringComparison.OrdinalIgnoreCase) ||
                         deviceName.Contains(DeviceNameSimoticsSD, StringComparison.OrdinalIgnoreCase) ||
                         deviceName.Contains(DeviceNameSimoticsDP, StringComparison.OrdinalIgnoreCase) ||
                         deviceName.Contains(DeviceNameSimoticsXP, StringComparison.OrdinalIgnoreCase))
                {
                    // Only the shared brand word is replaced, and every occurrence of it. The
                    // series suffix of the matched constant stays in the name.
                    device.SetName(deviceName.Replace("SIMOTICS", "Innomotics", StringComparison.OrdinalIgnoreCase));
                }

                var settingName = device.RestoreString(LegacyMotorPropName_ProductFamilyBasetype);
                // Null or empty stored values are skipped. Otherwise the same two-branch rule as
                // for the device name is applied, and the result is written back under the same
                // key.
                if (!string.IsNullOrEmpty(settingName))
                {
                    if (settingName.Contains(DeviceNameSimogear, StringComparison.OrdinalIgnoreCase))
                    {
                        device.StoreString(LegacyMotorPropName_ProductFamilyBasetype, settingName.Replace(DeviceNameSimogear, "Innomotics", StringComparison.OrdinalIgnoreCase));
                    }
                    else if (settingName.Contains(DeviceNameSimoticsGP, StringComparison.OrdinalIgnoreCase) ||
                             settingName.Contains(DeviceNameSimoticsSD, StringComparison.OrdinalIgnoreCase) ||
                             settingName.Contains(DeviceNameSimoticsDP, StringComparison.OrdinalIgnoreCase) ||
                             settingName.Contains(DeviceNameSimoticsXP, StringComparison.OrdinalIgnoreCase))

                    {
                        device.StoreString(LegacyMotorPropName_ProductFamilyBasetype, settingName.Replace("SIMOTICS", "Innomotics", StringComparison.OrdinalIgnoreCase));
                    }
                }
            }
        }

        /// <summary>
        /// For every line-module device, writes a combi filter set through the graph's writer for
        /// that device. The set holds one selection criterion, ID_Suitability with the single value
        /// ID_suitable, plus empty range and text criteria, stored under CombiFilterSettings.
        /// </summary>
        internal void InitializeDefaultCombiFilters(IGraph graph)
        {
            foreach (var lmDevice in graph.GetDevices().Where(d => d.DeviceType.Equals(LineModuleDeviceType.GetInstance())))
            {
                var combiConverter = graph.GetWriter(lmDevice);
                List<SelectionFilterCriteria> selectedSCFilters = [];
                List<RangeFilterCriteria> selectedRCFilters = [];

                List<string> selectedScItemValues = new List<string>(1) { "ID_suitable" };
                selectedSCFilters.Add(new SelectionFilterCriteria("ID_Suitability", selectedScItemValues));
                FilterSerializationHelper.StoreFilters(combiConverter, selectedSCFilters, selectedRCFilters, new List<PureTextFilterCriteria>(), "CombiFilterSettings");
            }
        }

        /// <summary>
        /// For rotary-motor and drive-system devices whose stored base-type order number starts
        /// with one of the listed prefixes, drops the legacy product-series selection filter.
        /// Devices with an empty or too-short order number are skipped.
        /// </summary>
        internal void RemoveFilterForMotorProductSeries(IGraph graph)
        {
            foreach (var motorDevice in graph.GetDevices().Where(d => d.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()) || d.DeviceType.Equals(DriveSystemDeviceType.GetInstance())))
            {
                var orderNoBasetype = motorDevice.RestoreString(PropertyOrderNumberBaseTypeLegacy);

                if (!string.IsNullOrWhiteSpace(orderNoBasetype) && orderNoBasetype.Length >= 4 && _innomoticsMlfbs.Contains(orderNoBasetype.Substring(0, 4)))
                {
                    DeleteSelectionFilterProductSeries(motorDevice);
                }
            }
        }

        /// <summary>
        /// Reads the flat filter properties into a list. If a criterion with the product-series id
        /// exists, it deletes every old filter key and writes the list back without that criterion.
        /// Only the first matching criterion is removed. If no filters are stored, or none match,
        /// no property is touched.
        /// </summary>
        public static void DeleteSelectionFilterProductSeries(IPropertyContainer graphPropertyContainer)
        {
            var selectedFilters = RestoreSelectionFilters(graphPropertyContainer);
            const string filterCriteriaId = FilterID_ProductSeriesLegacy;

            var filter = selectedFilters?.FirstOrDefault((SelectionFilterCriteria x) => x.CriteriaId == filterCriteriaId);

            if (filter != null)
            {
                // The old keys are deleted first because the rewrite covers only indexes 0 to n-2.
                // Without the delete, the keys of the last old criterion would remain beside a
                // count that no longer includes them.
                DeleteSelectionFilters(graphPropertyContainer);
                selectedFilters!.Remove(filter);
                StoreSelectionFilters(graphPropertyContainer, selectedFilters);
            }
        }
        
      /// <summary>
      /// Rebuilds the criteria from the flat layout. It returns null when no count is stored, an
      /// empty list when the count is 0, and otherwise one criterion per index.
      /// </summary>
      private static List<SelectionFilterCriteria>? RestoreSelectionFilters(IReadOnlyPropertyContainer graphPropertyContainer)
        {
            List<SelectionFilterCriteria>? selectFilterCriterias = null;
            var restoredCount = graphPropertyContainer.RestoreInt(SelectionFilterCriteriaCountLegacy);

            if (restoredCount.HasValue)
            {
                selectFilterCriterias = [];
                for (var i = 0; i < restoredCount.Value; i++)
                {
                    // make id unique to support multiple count
                    var countId = $"_{i}";
                    var criteriaId = graphPropertyContainer.RestoreString(SelectionFilterCriteriaIdLegacy + countId);
                    var selectedValues = new List<string>();
                    // A missing selections count for an index gives that criterion an empty value
                    // list rather than skipping it.
                    var selectedItemRestoreCount = graphPropertyContainer.RestoreInt(SelectionFilterSelectedItemCountLegacy + countId);

                    if (selectedItemRestoreCount.HasValue)
                    {
                        for (var j = 0; j < selectedItemRestoreCount.Value; j++)
                        {
                            var selectedItemId = $"_{i}_{j}";

                            selectedValues.Add(graphPropertyContainer.RestoreString(SelectionFilterSelectedItemLegacy + selectedItemId));
                        }
                    }

                    selectFilterCriterias.Add(new SelectionFilterCriteria(criteriaId, selectedValues!));
                }
            }

            return selectFilterCriterias;
        }

        /// <summary>
        /// Deletes the count key, then, for each index the old count covers, the id key, the
        /// selections-count key and each selection key. It reads each inner count before deleting
        /// it so that it knows how many selection keys to remove.
        /// </summary>
        private static void DeleteSelectionFilters(IPropertyContainer graphPropertyContainer)
        {
            var restoredCount = graphPropertyContainer.RestoreInt(SelectionFilterCriteriaCountLegacy);

            if (restoredCount.HasValue)
            {
                graphPropertyContainer.DeleteInt(SelectionFilterCriteriaCountLegacy);
                for (var i = 0; i < restoredCount; i++)
                {
                    // make id unique to support multiple count
                    var countId = $"_{i}";

                    graphPropertyContainer.DeleteString(SelectionFilterCriteriaIdLegacy + countId);
                    var selectedItemCountId = SelectionFilterSelectedItemCountLegacy + countId;
                    var selectedItemRestoreCount = graphPropertyContainer.RestoreInt(selectedItemCountId);

                    if (selectedItemRestoreCount.HasValue)
                    {
                        graphPropertyContainer.DeleteInt(selectedItemCountId);
                        for (var j = 0; j < selectedItemRestoreCount.Value; j++)
                        {
                            var selectedItemId = $"_{i}_{j}";

                            graphPropertyContainer.DeleteString(SelectionFilterSelectedItemLegacy + selectedItemId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the list in the flat layout at indexes 0 to Count-1, each with its id, value
        /// count and values. The top-level count is written last, so a null list still stores a
        /// count of 0.
        /// </summary>
        private static void StoreSelectionFilters(IPropertyContainer graphPropertyContainer, List<SelectionFilterCriteria>? selectedFilters)
        {
            var count = 0;

            if (selectedFilters != null)
            {
                count = selectedFilters.Count;

                for (var i = 0; i < count; i++)
                {
                    var countId = $"_{i}";

                    graphPropertyContainer.StoreString(SelectionFilterCriteriaIdLegacy + countId, selectedFilters[i].CriteriaId);
                    graphPropertyContainer.StoreInt(SelectionFilterSelectedItemCountLegacy + countId, selectedFilters[i].SelectedValues.Count);
                    for (var j = 0; j < selectedFilters[i].SelectedValues.Count; j++)
                    {
                        var selectedItemId = $"_{i}_{j}";
                        graphPropertyContainer.StoreString(SelectionFilterSelectedItemLegacy + selectedItemId, selectedFilters[i].SelectedValues[j]);
                    }
                }
            }

            graphPropertyContainer.StoreInt(SelectionFilterCriteriaCountLegacy, count);
        }
    }
}
