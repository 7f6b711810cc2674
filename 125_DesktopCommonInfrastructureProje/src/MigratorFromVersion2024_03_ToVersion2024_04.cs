using System;
using System.Collections.Generic;
using System.Linq;

using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Motor.PlugIn.Types;

using Newtonsoft.Json;

using Shared.Axis.Infrastructure.Adapter.Interfaces;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;

using PluginInterface = Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    using Axis = Shared.Common.DomainModel.Commons.Axis;

    public sealed class MigratorFromVersion2024_03_ToVersion2024_04 : IMigrationStep
    {
        private const string PropertyName_OrderNumberBasetype = "OrdNmb_Basetype";

        private const string PropertyName_DataIdOrderNumberBaseType = "DataIdOrderNumberBaseType";
        private const string PropertyName_DataIdShortOptionsBaseType = "DataIdShortOptionsBaseType";

        /// <summary>
        /// Order numbers and data ids shorter than this are kept as they are, because the
        /// replacement at WildCardPosition needs at least WildCardPosition + 2 characters.
        /// </summary>
        private const int MinimumOrderNumberLength = 16;
        private const int WildCardPosition = 11;
        private const int CombiSeriesId = 63900;

        private readonly List<string> Options2Remove1MB1 = ["M2C", "M2D", "M2E", "M2F", "M2G", "M2H", "M2L", "M4A", "M4B", "M4E", "M4F"];
        private readonly List<string> Options2Remove1LE1 = ["M1A", "M1B", "M1C", "M1D", "M1E", "M1F", "M1J", "M1K", "M1L", "M1M", "M2A", "M2B", "M2C", "M2D", "M2E", "M2F", "M2G", "M2H", "M2J", "M2K", "M2L", "M2M", "M3A"];


        public void DoMigration(PluginInterface.IGraph graph)
        {
            Precondition.IsNotNull(graph, nameof(graph));
            MigrateCombiSeriesId(graph);
            MigrateMotorBaseTypes1MB11LE11FP1(graph);
            MigratePortfolioMotorSeries(graph);
        }

        /// <summary>
        /// Migrates all '1MB1' equipped by SH 50/63 Series
        /// Migrates all '1LE1' equipped by SH 80/100/905 Series
        /// Migrates all '1FP1' equipped by SH 90 Blank Series
        /// Due to the fact, that the 1MB1 SH 50 (50.56) part of &lt; 1444 generation are both considered as technologyId 1006: 1.MB1, the string based distinction has to be migrated.
        /// Migrates both, the <see cref="PropertyName_OrderNumberBasetype"/> and the <see cref="PropertyName_DataIdOrderNumberBaseType"/> each containing both the order number as well as the code option string as one string
        /// Migrates the <see cref="PropertyName_DataIdShortOptionsBaseType"/>.
        /// </summary>
        internal void MigrateMotorBaseTypes1MB11LE11FP1(PluginInterface.IGraph graph)
        {
            var motorDevices = graph.GetDevices().Where(d => d.DeviceType.Equals(RotaryMotorDeviceType.GetInstance())).ToList();

            // Migrate the Orderumber and DataId with removal of the option
            foreach (var motorDevice in motorDevices)
            {
                var baseType = motorDevice.RestoreString(PropertyName_OrderNumberBasetype);
                if (string.IsNullOrEmpty(baseType))
                {
                    continue;
                }

                List<string> options2Delete;
                
                // Pattern precedence makes this read StartsWith("1MB1") && (baseType[5] is '5' or
                // '6'). Base types without a sixth character are skipped by the length check.
                if (baseType.StartsWith("1MB1") && baseType.Length > 5 && baseType[5] is '5' or '6')
                {
                    options2Delete = Options2Remove1MB1;
                }
                else if (baseType.StartsWith("1LE1"))
                {
                    options2Delete = Options2Remove1LE1;
                }
                // as there is no MVP release of the 1FP1 and only motors with the code option K00, An empty list is suffice
                else if (baseType.StartsWith("1FP1"))
                {
                    // No options are removed for 1FP1, but its order number and data id still get
                    // the wildcard rewrite.
                    options2Delete = [];
                    
                }
                else
                {
                    continue;
                }

                // migrate order number baseType
                var migratedBaseType = GetMigratedOrderNumberBaseType(baseType, options2Delete);
                motorDevice.StoreString(PropertyName_OrderNumberBasetype, migratedBaseType);

                // migrate order number data id
                var oldDataId = motorDevice.RestoreString(PropertyName_DataIdOrderNumberBaseType);
                // The data id is migrated only for motors whose base type matched one of the
                // series above.
                var migratedDataId = GetMigratedMotorDataId(oldDataId);
                motorDevice.StoreString(PropertyName_DataIdOrderNumberBaseType, migratedDataId);

                // migrate data id options
                var oldDataIdOptions = motorDevice.RestoreString(PropertyName_DataIdShortOptionsBaseType);
                var migratedDataIdOptions = GetMigratedMotorDataIdOptions(oldDataIdOptions, options2Delete);
                motorDevice.StoreString(PropertyName_DataIdShortOptionsBaseType, migratedDataIdOptions);
            }
        }

        internal static string GetMigratedOrderNumberBaseType(string oldBaseType, ICollection<string> options2Delete)
        {
            if (string.IsNullOrEmpty(oldBaseType))
            {
                return string.Empty;
            }
            if (oldBaseType.Length < MinimumOrderNumberLength)
            {
                // Prevent Invalid operation, if the order number is a non standard order number or custom motor
                return oldBaseType;
            }

            var orderNumberOperation = new OrderNumberOperations(oldBaseType);
            var newOrderNumber = orderNumberOperation.GetOrderNumber();

            // Replace the "Y" of Sub 10 with ".", to register with Series 150 of diagram
            newOrderNumber = newOrderNumber.Remove(WildCardPosition, 2).Insert(WildCardPosition, "..");
            
            var options = orderNumberOperation.GetShortOptions().ToList();

            // Option matching is exact and case-sensitive; options not in the list keep their
            // order.
            options.RemoveAll(x => options2Delete.Contains(x));

            var migratedOrderNumberOperation = new OrderNumberOperations(newOrderNumber, options);

            return migratedOrderNumberOperation.GetOrderNumberWithShortOptionsAsString();
        }

        internal static string GetMigratedMotorDataId(string oldDataId)
        {
            if (string.IsNullOrEmpty(oldDataId))
            {
                // if the motor is a custom motor without a valid data id, the migration is compatible
                return string.Empty;
            }

            if (oldDataId.Length < MinimumOrderNumberLength)
            {
                // Prevent Invalid operation, if the dataId is a non standard dataId
                return oldDataId;
            }

            // Replace the "Y" of Sub 10 with ".", to register with Series 150 of diagram
            var newDataId = oldDataId.Remove(WildCardPosition, 2).Insert(WildCardPosition, "..");

            return newDataId;
        }

        internal static string GetMigratedMotorDataIdOptions(string oldDataIdOptions, ICollection<string> options2Delete)
        {
            if (string.IsNullOrEmpty(oldDataIdOptions))
            {
                // if the motor is a custom motor without a valid data options, the migration is compatible
                return string.Empty;
            }

            var options = OrderNumberOperations.SplitShortOptions(oldDataIdOptions);

            // remove the old options
            options.RemoveAll(x => options2Delete.Contains(x));

            // An empty order number is used so that only the filtered options are turned back into
            // a string.
            var migratedOrderNumberOperation = new OrderNumberOperations("", options);

            return migratedOrderNumberOperation.GetShortOptionsAsString();
        }

        public void DoFinalizeMigration(PluginInterface.IGraph graph)
        {
        }

        private void MigrateCombiSeriesId(PluginInterface.IGraph graph)
        {
            var axisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance()).ToList();

            foreach (var axis in axisGroups)
            {
                var value = axis.RestoreString("FrequencyConverterOptions");
                // A missing or empty FrequencyConverterOptions value makes possibleOptions null
                // and the foreach below throws.
                var possibleOptions = JsonConvert.DeserializeObject<List<Axis.PossibleOptionBase>>(value);

                var changes = false;
                foreach (var possibleOption in possibleOptions!)
                {
                    if (possibleOption.SeriesIds.Contains(CombiSeriesId))
                    {
                        possibleOption.SeriesIds = possibleOption.SeriesIds.Where(x => x != CombiSeriesId).ToList();
                        changes = true;
                    }
                }

                // The property is rewritten only if some option actually contained CombiSeriesId,
                // so unaffected axes keep their original JSON.
                if (changes)
                {
                    value = JsonConvert.SerializeObject(possibleOptions);
                    axis.StoreString("FrequencyConverterOptions", value);
                }
            }
        }

        private void MigratePortfolioMotorSeries(PluginInterface.IGraph graph)
        {
            var axisGroups = graph.GetExtensibleGroups(AxisGroupType.GetInstance());

            foreach (var axis in axisGroups)
            {
                var value = axis.GetProperty("MotorOptions");
                // This reads MotorOptions through GetProperty, unlike the other axis properties
                // here, and always writes the list back even when nothing changed.
                var possibleOptions = JsonConvert.DeserializeObject<List<Axis.PossibleOptionBase>>(value);

                var possibleOptions2 = new List<Axis.PossibleOptionBase>(possibleOptions!.Count);
                var serializer = new BaseListSerializer<Axis.PossibleOptionBase>();

                foreach (var possibleOption in possibleOptions)
                {
                    var seriesIds = possibleOption.SeriesIds;

                    // The checks are exclusive: an option holding several of 100, 150 and 363 is
                    // extended only for the first match in this order.
                    if (seriesIds.Contains(100))
                    {
                        ExtendWithIds(possibleOption, 103);
                    }
                    else if (seriesIds.Contains(150))
                    {
                        ExtendWithIds(possibleOption, 151);
                    }
                    else if (seriesIds.Contains(363))
                    {
                        ExtendWithIds(possibleOption, 364);
                    }

                    possibleOptions2.Add(possibleOption);
                }

                value = JsonConvert.SerializeObject(possibleOptions2, serializer);
                axis.SetProperty("MotorOptions", value);
            }
        }

        private static void ExtendWithIds(Axis.PossibleOptionBase option, params int[] ids)
        {
            var set = new HashSet<int>(option.SeriesIds);

            foreach (var id in ids)
            {
                set.Add(id);
            }

            // Going through a set avoids duplicate ids when the added id is already present; the
            // resulting order follows the set's enumeration.
            option.SeriesIds = [.. set];
        }
    }
}
