/*
 * Checks every rotary motor that has a selected base type order number, is explosion protected and
 * is set up as drive-train, and reports an error on that motor while no drive-train network starts
 * at it. When decides whether a graph change can affect this: any IsDriveTrain or ATEXlabel
 * property change, or any created device. Then picks the devices to check and runs
 * CheckMotorAndSetStatus on each. A null change set means a full pass over every rotary motor in
 * the graph; otherwise only changed or created devices are checked.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Motor.PlugIn.Types;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.PlugIn.Persistence;
using Shared.Motor.Infrastructure.Persistence;

namespace Desktop.Motor.Infrastructure.Rules
{
    /// <summary>
    /// Esta regla comprueba que un motor seleccionado con protección ATEX y configurado como Drive-Train tenga una red Drive-Train.
    /// Si falta la red Drive-Train, se muestra un error en el motor.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{" + nameof(Name) + "}")]
    public sealed class ErrorAtexDriveTrainNetworkRule : IGraphTriggeredRule
    {
        /// <summary>
        /// Uses the runtime type name, so the debugger display and Name stay in step with the class
        /// name.
        /// </summary>
        public string Name => GetType().Name;

        /// <summary>
        /// Results are stored per motor under this fixed id, so a later None result for the same id
        /// replaces an earlier error.
        /// </summary>
        public System.Guid RuleId => System.Guid.Parse("0560EDF3-EB38-4042-A60F-845C748CA3ED");

        public bool When(GraphChangeSet changeSet)
        {
            // A null change set stands for a full recheck, so the rule always fires then.
            if (changeSet == null)
            {
                return true;
            }

            var isDriveTrainChanged = changeSet.DeviceChanges.Any(change => change.PropertyName == "IsDriveTrain");
            var isATEXChanged = changeSet.DeviceChanges.Any(change => change.PropertyName == "ATEXlabel");
            // Any created device triggers the rule, whatever its type or properties.
            var added = changeSet.CreatedDevices.Count > 0;

            return isDriveTrainChanged || isATEXChanged || added;
        }

        public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
        {
            // The set of devices depends on whether changeSet is null, which
            // CollectRelevantDevices decides.
            var relevantDevices = this.CollectRelevantDevices(graph, changeSet);

            foreach (var device in relevantDevices)
            {
                this.CheckMotorAndSetStatus(statusCalculationService, graph, device);
            }
        }

        private ISet<IReadOnlyDevice> CollectRelevantDevices(IReadOnlyGraph graph, GraphChangeSet changeSet)
        {
            if (changeSet == null)
            {
                // Without a change set, every rotary motor in the graph is checked.
                return CollectAllMotorDevices(graph);
            }

            return CollectChangedMotorDevices(changeSet);
        }

        private static ISet<IReadOnlyDevice> CollectAllMotorDevices(IReadOnlyGraph graph)
        {
            // Throws through the guard clause when graph is null.
            Precondition.IsNotNull(graph, nameof(graph));

            var sizerDevices = new HashSet<IReadOnlyDevice>();

            //get all rotary motor devices of the graph
            foreach (var device in graph.GetDevices().Where(x => x.DeviceType.DeviceTypeId == RotaryMotorDeviceType.GetInstance().DeviceTypeId))
            {
                sizerDevices.Add(device);
            }

            return sizerDevices;
        }

        private static ISet<IReadOnlyDevice> CollectChangedMotorDevices(GraphChangeSet changeSet)
        {
            // A HashSet keeps a motor with both IsDriveTrain and ATEXlabel changes from being
            // checked twice.
            ISet<IReadOnlyDevice> sizerDevices = new HashSet<IReadOnlyDevice>();

            //check the changeset for device changes in motor
            //Select only devices with relevant property changes
            foreach (var device in changeSet.DeviceChanges)
            {
                //devices of type rotarymotor
                if (device.Device.DeviceType.DeviceTypeId == RotaryMotorDeviceType.GetInstance().DeviceTypeId)
                {
                    if (device.PropertyName == "IsDriveTrain" || device.PropertyName == "ATEXlabel")
                    {
                        sizerDevices.Add(device.Device);
                    }
                }
            }

            //select also new created devices independent of property values
            foreach (var device in changeSet.CreatedDevices)
            {
                // Created devices are taken without a device type check.
                if (!sizerDevices.Contains(device))
                {
                    sizerDevices.Add(device);
                }
            }

            return sizerDevices;
        }

        private void CheckMotorAndSetStatus(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, IReadOnlyDevice motor)
        {
            Precondition.IsNotNull(statusCalculationService, nameof(statusCalculationService));

            // A new read-only persistence over the current graph is built for each motor checked.
            var motorPersistence = new ReadOnlyMotorPersistence(new TstReadOnlyPropertyPersistence(graph));

            // An empty or null order number means no base type is selected, which keeps the motor
            // out of the error case.
            var selectedOrderNumber = motorPersistence.GetSelectedBaseTypeOrderNumberRaw(new Shared.Motor.Infrastructure.Interfaces.Persistence.SizerMotor(motor.Id));

            //selected ATEX level of motor
            var motorATEXBool = DriveTrainNetworkHelper.IsExplosionProtected(motor.GetGroup());

            //get drive-train-network if it exists
            var motorIsDriveTrain = DriveTrainNetworkHelper.IsDriveTrainConfigured(motor);

            // Null when no drive-train network has this motor as its first connected article.
            var driveTrainNetwork = this.GetDriveTrainNetworkForMotor(graph, motor);

            string nameResource = "ID_TitleErrorAtexDriveTrain";

            var messages = "";

            var status = CalculationResultType.None;

            // Example: an order number is set, the motor is explosion protected and drive-train is
            // configured, but no network is found, giving Error; adding the network turns the same
            // check into None.
            if (!string.IsNullOrEmpty(selectedOrderNumber) && motorATEXBool && motorIsDriveTrain && driveTrainNetwork == null)
            {
                //display tstresult
                messages = "ID_MsgErrorAtexDriveTrain";
                status = CalculationResultType.Error;

                statusCalculationService.UpdateResult(motor.Id, RuleId, new TstCalculationResult(nameResource, messages, status));
            }
            else
            {
                // Every checked motor gets a result under this RuleId, so an earlier error is
                // overwritten with None once the conditions stop holding.
                statusCalculationService.UpdateResult(motor.Id, RuleId,
                    new TstCalculationResult(nameResource, string.Empty, status));
            }
        }

        /// <summary>
        /// Returns the first drive-train network whose first connected article belongs to a device
        /// with the motor's Id, or null.
        /// </summary>
        private IReadOnlyNetwork GetDriveTrainNetworkForMotor(IReadOnlyGraph graph, IReadOnlyAccessor motor)
        {
            foreach (var driveTrainNetwork in graph.GetNetworks().Where(x => x.Type == NetworkType.DriveTrain))
            {
                // Only the first connected article of each network is compared; a network with no
                // articles yields null here and is skipped.
                var connectedMotorArticle = driveTrainNetwork.GetConnectedArticles().FirstOrDefault();
                var connectedDevice = connectedMotorArticle?.GetDevice();

                // Null-conditional access lets networks with no article or no device fall through
                // without a match.
                if (connectedDevice?.Id == motor.Id)
                {
                    return driveTrainNetwork;
                }
            }

            return null;
        }
    }
}
