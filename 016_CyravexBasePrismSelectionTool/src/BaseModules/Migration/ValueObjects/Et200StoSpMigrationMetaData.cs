/*
 * Carries the inputs and results of migrating a single device: source device and graph, target
 * project, type, name and device, the migrated graph, mappings, an info manager, services and the
 * culture. Assigning OptionGroups runs FilterUserInput, which turns the user's selections into a
 * typed UserInputs dictionary. This happens only when the partially optimized boolean option is
 * present and true. The helpers map selected option ids to numbers or flags and throw on unknown
 * ids. Dispose drops every reference by assigning null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Helper;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using ISolutionGraph = Cyravex.Business.SelectionTool.Model.ISolutionGraph;
using ModelDevice = Cyravex.Business.SelectionTool.Model.Device;
using ModelProject = Cyravex.Business.SelectionTool.Model.Project;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.ValueObjects
{
    public class Et200StoSpMigrationMetaData : IDisposable
    {
        /// <summary>
        /// Backing field so the OptionGroups setter can run the filtering on each assignment.
        /// </summary>
        private IEnumerable<OptionGroup> _optionGroups;

        public CultureInfo CurrentCulture { get; set; }

        /// <summary>
        /// the migrated graph
        /// </summary>
        public ISolutionGraph MigratedGraph { get; set; }


        /// <summary>
        /// information manager for migration info
        /// </summary>
        public InfoManager MigrationInfoManager { get; set; }

        /// <summary>
        /// a dictionary containing information for migration process
        /// </summary>
        public Dictionary<string, MigrationTargetInfo> MigrationMappings { get; set; }

        /// <summary>
        /// the option groups which store the user input
        /// </summary>
        public IEnumerable<OptionGroup> OptionGroups
        {
            get => _optionGroups;
            // Each assignment rebuilds UserInputs. If the partially optimized option is missing or
            // false, UserInputs is left as it was before.
            set
            {
                _optionGroups = value;
                FilterUserInput();
            }
        }

        public IProductApplicationService ProductApplicationService { get; set; }

        /// <summary>
        /// the product service used for migration
        /// </summary>
        public IProductService ProductService { get; set; }

        /// <summary>
        /// the device which be migrated
        /// </summary>
        public ModelDevice SourceDevice { get; set; }

        /// <summary>
        /// the solution graph contains the device to be migrated
        /// </summary>
        public ISolutionGraph SourceGraph { get; set; }

        /// <summary>
        /// the device which was created during migration
        /// </summary>
        public ModelDevice TargetDevice { get; set; }

        /// <summary>
        /// the target device name
        /// </summary>
        public string TargetDeviceName { get; set; }

        /// <summary>
        /// the target device type represents the migration target
        /// </summary>
        public string TargetDeviceType { get; set; }

        /// <summary>
        /// the target project where new device was created
        /// </summary>
        public ModelProject TargetProject { get; set; }

        /// <summary>
        /// a dictionary containing the options which has been set during migration and his ids
        /// </summary>
        public IDictionary<Ids, object> UserInputs { get; private set; }

        /// <summary>
        /// Builds seven entries: the flag itself, the load group (1 to 5), the DI and DO connection
        /// types (1 to 3, or -1 if absent), the AI and AO auxiliary flags, and the analog
        /// temperature flag. Any helper that throws stops the assignment before UserInputs is
        /// replaced.
        /// </summary>
        private void FilterUserInput()
        {
            // check if 'with partially optimized hardware' is selected
            //----------------------------------------------------------

            if (!(ModelQueryHelper.GetIdentifiable(OptionGroups, Ids.MigrationOption_PartiallyOptimized_WithPartiallyOptimized) is BooleanOption migrationOption) || !migrationOption.Value)
            {
                return;
            }

            // The partially optimized flag itself is stored with the value that was just found.
            UserInputs = new Dictionary<Ids, object>
            {
                {
                    Ids.MigrationOption_PartiallyOptimized_WithPartiallyOptimized,
                    migrationOption.Value
                },
                {
                    Ids.MigrationOption_PartiallyOptimized_LoadGroup,
                    GetLoadGroupMinValue(OptionGroups)
                },
                {
                    Ids.MigrationOption_PartiallyOptimized_ConnectionTypeDi,
                    GetDigitalModuleConnectionTypeValue(OptionGroups, Ids.MigrationOption_PartiallyOptimized_ConnectionTypeDi)
                },
                {
                    Ids.MigrationOption_PartiallyOptimized_ConnectionTypeDo,
                    GetDigitalModuleConnectionTypeValue(OptionGroups, Ids.MigrationOption_PartiallyOptimized_ConnectionTypeDo)
                },
                {
                    Ids.MigrationOption_PartiallyOptimized_ConnectionTypeAi,
                    GetAnalogModuleConnectionTypeValue(OptionGroups, Ids.MigrationOption_PartiallyOptimized_ConnectionTypeAi)
                },
                {
                    Ids.MigrationOption_PartiallyOptimized_ConnectionTypeAo,
                    GetAnalogModuleConnectionTypeValue(OptionGroups, Ids.MigrationOption_PartiallyOptimized_ConnectionTypeAo)
                },
                {
                    Ids.MigrationOption_PartiallyOptimized_AnalogWithTemp,
                    GetAnalogModuleTemperatureValue(OptionGroups)
                }
            };
        }

        /// <summary>
        /// A missing or non-boolean option counts as false instead of throwing.
        /// </summary>
        private static bool GetAnalogModuleTemperatureValue(IEnumerable<OptionGroup> optionGroups)
        {
            if (!(ModelQueryHelper.GetIdentifiable(optionGroups, Ids.MigrationOption_PartiallyOptimized_AnalogWithTemp) is BooleanOption migrationOption))
            {
                return false;
            }

            return migrationOption.Value;
        }

        /// <summary>
        /// 1..5
        /// </summary>
        /// <param name="optionGroups"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        private static int GetLoadGroupMinValue(IEnumerable<OptionGroup> optionGroups)
        {
            // Unlike the connection types, a missing load group option is an error, because the
            // partially optimized mode needs a minimum load group count.
            if (!(ModelQueryHelper.GetIdentifiable(optionGroups, Ids.MigrationOption_PartiallyOptimized_LoadGroup) is ValuesOption<ISelectionOption> loadGroupsOption))
            {
                throw new Exception("load group option could not found.");
            }

            // The first selected item wins. Having no selection throws.
            ISelectionOption item = loadGroupsOption.Values.FirstOrDefault(item => item.IsSelected);
            if (item == null)
            {
                throw new Exception("minimum value for count of load groups is not set.");
            }

            // For example, a selected item with id Migration_PartiallyOptimized_LoadGroup_3 yields
            // 3. Any other id throws.
            return item.Id switch
            {
                Ids.Migration_PartiallyOptimized_LoadGroup_1 => 1,
                Ids.Migration_PartiallyOptimized_LoadGroup_2 => 2,
                Ids.Migration_PartiallyOptimized_LoadGroup_3 => 3,
                Ids.Migration_PartiallyOptimized_LoadGroup_4 => 4,
                Ids.Migration_PartiallyOptimized_LoadGroup_5 => 5,
                _ => throw new Exception($"The id '{item.Id}' is not known in the current context.")
            };
        }

        /// <summary>
        /// 1..3
        /// </summary>
        /// <param name="optionGroups"></param>
        /// <param name="connectionId"> DI or DO connection id.</param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        private static int GetDigitalModuleConnectionTypeValue(IEnumerable<OptionGroup> optionGroups, Ids connectionId)
        {
            // A missing option gives the sentinel -1, so the dictionary still gets an entry for
            // this id.
            if (!(ModelQueryHelper.GetIdentifiable(optionGroups, connectionId) is ValuesOption<ISelectionOption> connectionTypeOption))
            {
                return -1;
            }

            ISelectionOption item = connectionTypeOption.Values.FirstOrDefault(item => item.IsSelected);
            if (item == null)
            {
                throw new Exception($"connection type of option '{connectionId}' is not set.");
            }

            // ConnectionType1, 2 and 3 map to 1, 2 and 3. For example, a selected ConnectionType2
            // yields 2.
            return item.Id switch
            {
                Ids.MigrationOption_PartiallyOptimized_ConnectionType1 => 1,
                Ids.MigrationOption_PartiallyOptimized_ConnectionType2 => 2,
                Ids.MigrationOption_PartiallyOptimized_ConnectionType3 => 3,
                _ => throw new Exception($"The id '{item.Id}' is not known in the current context.")
            };
        }

        /// <summary>
        /// A missing option gives false. If the option is present, a selection is required: WithAux
        /// maps to true, WithoutAux to false, and anything else throws.
        /// </summary>
        private static bool GetAnalogModuleConnectionTypeValue(IEnumerable<OptionGroup> optionGroups, Ids connectionId)
        {
            if (!(ModelQueryHelper.GetIdentifiable(optionGroups, connectionId) is ValuesOption<ISelectionOption> connectionTypeOption))
            {
                return false;
            }

            ISelectionOption item = connectionTypeOption.Values.FirstOrDefault(item => item.IsSelected);
            if (item == null)
            {
                throw new Exception($"connection type of option '{connectionId}' is not set.");
            }

            return item.Id switch
            {
                Ids.MigrationOption_PartiallyOptimized_WithAux => true,
                Ids.MigrationOption_PartiallyOptimized_WithoutAux => false,
                _ => throw new Exception($"The id '{item.Id}' is not known in the current context.")
            };
        }

        public void Dispose()
        {
            CurrentCulture = null;
            MigratedGraph = null;
            MigrationInfoManager = null;
            MigrationMappings = null;
            // Goes through the setter, so FilterUserInput runs again here. UserInputs is cleared
            // afterwards, which drops whatever that leaves.
            OptionGroups = null;
            ProductService = null;
            SourceDevice = null;
            SourceGraph = null;
            TargetDevice = null;
            TargetDeviceName = null;
            TargetDeviceType = null;
            TargetProject = null;
            UserInputs = null;
            ProductApplicationService = null;
        }
    }
}
