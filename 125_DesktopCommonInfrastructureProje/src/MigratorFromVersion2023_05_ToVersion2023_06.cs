/*
 * Migrates a project graph from 2023_05 to 2023_06. For rotary motors whose base type order number
 * starts with one of two prefixes, it rewrites the order number, its data id and its short option
 * list, dropping a fixed set of options per prefix. It then deletes a hall effect sensor box
 * setting from rotary motors and a machine encoder setting from every axis group. The three string
 * helpers are internal and static and work on plain strings and option lists, so they can be
 * called without a graph. The finalize pass does nothing.
 */
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Desktop.Axis.PlugIn.Types;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Desktop.Common.Infrastructure.ProjectMigration.V2023_05VersionObjects;
using Desktop.Motor.PlugIn.Types;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Common.Infrastructure.ProjectMigration
{
    public sealed class MigratorFromVersion2023_05_ToVersion2023_06 : IMigrationStep
    {
        /// <summary>
        /// Short option codes to drop: the first list applies to base types starting with "1MB5",
        /// the second to those starting with "1LE5".
        /// </summary>
        private readonly List<string> Options2Remove1MB5 = new List<string>() { "M2D", "M2F", "M2H", "M2L", "M4B", "M4E", "M4F" };
        private readonly List<string> Options2Remove1LE5 = new List<string>() { "M1B", "M1D", "M1F", "M1J", "M1L", "M2B", "M2D", "M2F", "M2H", "M2J", "M2L" };
        private const string PropertyName_OrderNumberBasetype = "OrdNmb_Basetype";
        private const string PropertyName_DataIdOrderNumberBaseType = "DataIdOrderNumberBaseType";
        private const string PropertyName_DataIdShortOptionsBaseType = "DataIdShortOptionsBaseType";

        private const string TechnonolgyMachineEncoder = "TechMachineEncoder";

        public void DoMigration(Cyravex.Plugin.IGraph graph)
        {
            Precondition.IsNotNull(graph);

            MigrateMotorBaseTypes1MB51LE5(graph);
            MigrateMotors(graph);

            foreach (var axis in graph.GetExtensibleGroups(AxisGroupType.GetInstance()))
            {
                RemoveDirectMachineEncoder(axis);
            }
        }

        private void MigrateMotorBaseTypes1MB51LE5(Cyravex.Plugin.IGraph graph)
        {
            var motors = graph.GetDevices().Where(d => d.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()));
            foreach (var motor in motors)
            {
                string oldOrderNumberBaseType = motor.RestoreString(PropertyName_OrderNumberBasetype);
                // Motors without a base type string are skipped, as are those with any other
                // prefix below.
                if (string.IsNullOrEmpty(oldOrderNumberBaseType))
                    continue;

                List<string> options2Remove;
                if (oldOrderNumberBaseType.StartsWith("1MB5"))
                {
                    options2Remove = Options2Remove1MB5;
                }
                else if (oldOrderNumberBaseType.StartsWith("1LE5"))
                {
                    options2Remove = Options2Remove1LE5;
                }
                else
                    continue;

                // The base type, its data id and its option string are each rewritten under the
                // same property names they were read from.
                var migratedOrderNumberBaseType = GetMigratedOrderNumberBaseType(oldOrderNumberBaseType, options2Remove);
                motor.StoreString(PropertyName_OrderNumberBasetype, migratedOrderNumberBaseType);
                var oldMotorDataId = motor.RestoreString(PropertyName_DataIdOrderNumberBaseType);
                var migratedMotorDataId = GetMigratedMotorDataId(oldMotorDataId);
                motor.StoreString(PropertyName_DataIdOrderNumberBaseType, migratedMotorDataId);
                var oldPropertyNameDataIdShortOptionsBaseType = motor.RestoreString(PropertyName_DataIdShortOptionsBaseType);
                var migratedDataIdOptions = GetMigratedMotorDataIdOptions(oldPropertyNameDataIdShortOptionsBaseType, options2Remove);
                motor.StoreString(PropertyName_DataIdShortOptionsBaseType, migratedDataIdOptions);
            }
        }

        internal static string GetMigratedOrderNumberBaseType(string oldBaseType, ICollection<string> options2Delete)
        {
            if (string.IsNullOrEmpty(oldBaseType)) 
                return string.Empty;

            // Strings shorter than 16 characters are returned unchanged.
            if (oldBaseType.Length < 16)
                return oldBaseType;

            OrderNumberOperations orderNumberOperations = new OrderNumberOperations(oldBaseType);
            var orderNumber = orderNumberOperations.GetOrderNumber();
            // The two characters at positions 11 and 12 are replaced by "..", e.g.
            // "ABCDEFGHIJKLMNOP" becomes "ABCDEFGHIJK..NOP".
            orderNumber = orderNumber.Remove(11, 2).Insert(11, "..");

            var options = orderNumberOperations.GetShortOptions().ToList();
            // Options in the delete list are removed, and the rest keep their order.
            options.RemoveAll(x => options2Delete.Contains(x));
            var newOrderNumberOperations = new OrderNumberOperations(orderNumber, options);

            return newOrderNumberOperations.GetOrderNumberWithShortOptionsAsString();
        }

        internal static string GetMigratedMotorDataId(string oldDataId)
        {
            if (string.IsNullOrEmpty(oldDataId))
                return string.Empty;
            if (oldDataId.Length < 16)
                return oldDataId;

            // The same two-character replacement is applied to the whole data id string, with no
            // options split off first.
            return oldDataId.Remove(11, 2).Insert(11, "..");
        }

        internal static string GetMigratedMotorDataIdOptions(string oldDataIdOptions, ICollection<string> options2Delete)
        {
            if (string.IsNullOrEmpty(oldDataIdOptions))
                return string.Empty;

            // The option string is split into codes, the listed ones are removed, and the rest are
            // rebuilt with an empty order number, so only the option string comes back.
            var shortOptions = OrderNumberOperations.SplitShortOptions(oldDataIdOptions).ToList();
            shortOptions.RemoveAll(x => options2Delete.Contains(x));

            var newOrderNumberOperations = new OrderNumberOperations("", shortOptions);
            return newOrderNumberOperations.GetShortOptionsAsString();
        }




        public void DoFinalizeMigration(Cyravex.Plugin.IGraph graph)
        {
        }

        private void MigrateMotors(Cyravex.Plugin.IGraph graph)
        {
            foreach (var device in graph.GetDevices())
            {
                if (device.DeviceType.Equals(RotaryMotorDeviceType.GetInstance()))
                {
                    MigrateHallSensorBox(device);
                }
            }
        }

        private void MigrateHallSensorBox(Cyravex.Plugin.IPropertyContainer device)
        {
            // The setting is deleted only when it can be restored as the enum; otherwise the motor
            // is left alone.
            var hallSensorBox = device.RestoreEnum<HallEffectSensorBox>(MotorGraphPropertyNames.HallEffectSensorBox);

            if (hallSensorBox.HasValue)
            {
                device.DeleteEnum(MotorGraphPropertyNames.HallEffectSensorBox);
            }
        }

        private void RemoveDirectMachineEncoder(Cyravex.Plugin.IExtensibleGroup axis)
        {
            // Called for every axis group, whether or not it holds the setting.
            axis.DeleteEnum(TechnonolgyMachineEncoder);
        }
    }

}
