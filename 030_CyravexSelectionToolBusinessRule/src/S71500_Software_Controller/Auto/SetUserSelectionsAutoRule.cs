/*
 * Keeps an S7-1500 software controller's stored user selections and its "SoftwareControllerIpc"
 * connections in step. OnDeviceSelected reads the ExistingIpc and AssociateWithIpc selections and
 * decides whether to drop the connections, reset the IPC selections, or connect the controller to
 * the chosen IPC. It then normalizes the selections with Transform and writes them back to the
 * device. Then inserts the pass fact that the software completion rule waits for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.GeneralFinal;

namespace Cyravex.SelectionTool.Business.Rules.S71500_Software_Controller.Auto
{
    public class SetUserSelectionsAutoRule : BaseSetUserSelectionsRule
    {
        private const string ExistingIpcOptionName = "SoftwareControllerConfigurator.MainPage.ExistingIpc";
        private const string AssociateWithIpcName = "SoftwareControllerConfigurator.MainPage.AssociateWithIpc";
        private const string NewIpcName = "SoftwareControllerConfigurator.MainPage.NewIpc";

        public SetUserSelectionsAutoRule()
        {
            RuleType = "Auto";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            base.OnDeviceSelected(deviceGraph);

            var softwareController = GetDevice(deviceGraph);
            if (softwareController == null)
            {
                return;
            }

            var userSelections = GetUserSelections(softwareController);
            // A key that is absent yields the default pair with a null Value, so the checks below
            // treat an absent selection like an empty one.
            var existingIpcOption = userSelections.FirstOrDefault(item => item.Key == ExistingIpcOptionName);
            var associateOption   = userSelections.FirstOrDefault(item => item.Key == AssociateWithIpcName);

            if (!string.IsNullOrEmpty(existingIpcOption.Value))
            {
                // The lookup may return null for an id that is not in the graph. The association
                // branch below requires a non-null device.
                Device existingDevice = SolutionGraph.GetIdentifiable<Device>(existingIpcOption.Value);
                CheckSolutionLoading(softwareController, existingDevice, "SoftwareControllerIpc");

                var recordedObjects = GetRecordedObjects().ToList();

                var isSwcInRecords = recordedObjects
                    .OfType<Device>()
                    .Any(d => d == softwareController);
                var isExistingDeviceInRecords = recordedObjects
                    .OfType<Connection>()
                    .Any(conn => conn.ConnectionType == "SoftwareControllerIpc" && conn.Target as Device == existingDevice);

                // This branch runs when the recorded changes include a SoftwareControllerIpc
                // connection to this IPC but not the controller itself, and no SolutionLoadingFact
                // exists. The controller's IPC connections are then dropped and its IPC selections
                // reset.
                if (!isSwcInRecords && isExistingDeviceInRecords && !FactLocator.Resolve<SolutionLoadingFact>(this).Any())
                {
                    // SWC gets IPC
                    var oldConnections = GetDeviceConnections(softwareController, "SoftwareControllerIpc");
                    ConnectionHelper.Remove(SolutionGraph, oldConnections.ToArray());
                    userSelections = ResetIpcUserSelection(userSelections).ToList();
                }
                else
                {
                    // bool.Parse accepts only "True" or "False" (case-insensitive) and throws
                    // FormatException on any other non-null value. A null value skips both checks.
                    if (associateOption.Value != null && !bool.Parse(associateOption.Value))
                    {
                        var oldConnections = GetDeviceConnections(softwareController, "SoftwareControllerIpc");
                        ConnectionHelper.Remove(SolutionGraph, oldConnections.ToArray());
                    }
                    if (null != existingDevice &&  associateOption.Value != null && bool.Parse(associateOption.Value)) 
                    {
                        var deviceConnections = GetDeviceConnections(softwareController, "SoftwareControllerIpc").ToList();
                        // A new connection is made only when none of the current ones targets this
                        // IPC by Id, so repeated runs do not add duplicates.
                        if (deviceConnections.All(conn => conn.Target.Id != existingDevice.Id))
                        {
                            if (deviceConnections.Any())
                            {
                                // Delete connection but not delete Ipc with that connection
                                ConnectionHelper.Remove(SolutionGraph, deviceConnections.ToArray());
                            }
                            AddConnection(softwareController, existingDevice, "SoftwareControllerIpc");
                        }
                    }
                }
            }
            else
            {
                //if no ipc exists, it cannot be associated. an existing old connection has to be removed
                var oldConnections = GetDeviceConnections(softwareController, "SoftwareControllerIpc");
                ConnectionHelper.Remove(SolutionGraph, oldConnections.ToArray());
            }
            // Runs on every path, so the reset or removal above is always followed by writing
            // normalized selections back to the device property.
            var userSelectionsFormatted = UserSelectionPersistenceHelper.GetFormattedUserSelections(Transform(userSelections));
            UserSelectionPersistenceHelper.SetUserSelectionsProperty(softwareController, userSelectionsFormatted);
        }

        private static IEnumerable<KeyValuePair<string, string>> ResetIpcUserSelection(IEnumerable<KeyValuePair<string, string>> userSelections)
        {
            // Every entry for the three IPC keys is removed, duplicates included. The keys are
            // then appended again with ExistingIpc null and AssociateWithIpc and NewIpc set to
            // "False".
            var newUserSelections = userSelections.ToList();

            newUserSelections.RemoveAll(item => item.Key.Equals(ExistingIpcOptionName));
            newUserSelections.RemoveAll(item => item.Key.Equals(AssociateWithIpcName));
            newUserSelections.RemoveAll(item => item.Key.Equals(NewIpcName));
            
            newUserSelections.Add(new KeyValuePair<string, string>(
                key: ExistingIpcOptionName,
                value: null));
            newUserSelections.Add(new KeyValuePair<string, string>(
                key: AssociateWithIpcName,
                value: bool.FalseString));
            newUserSelections.Add(new KeyValuePair<string, string>(
                key: NewIpcName,
                value: bool.FalseString));

            return newUserSelections;
        }

        public override void Then()
        {
            base.Then();
            FactLocator.Insert(new RulePassedFact<SetUserSelectionsAutoRule>(), this);
        }

        private static IEnumerable<KeyValuePair<string, string>> Transform(IEnumerable<KeyValuePair<string, string>> selections)
        {
            var selectionsList = selections.ToList();
            var existingIpcOption = selectionsList.FirstOrDefault(item => item.Key.Equals(ExistingIpcOptionName));
            var existingIpcValue = existingIpcOption.Value;
            // The ExistingIpc entry is always removed and re-appended at the end. For example,
            // {Type:X, ExistingIpc:abc, NewIpc:True} becomes {Type:X, ExistingIpc:abc,
            // NewIpc:False}.
            selectionsList.RemoveAll(item => item.Key.Equals(ExistingIpcOptionName));

            if (!string.IsNullOrEmpty(existingIpcValue))
            {
                selectionsList.RemoveAll(item => item.Key.Equals(NewIpcName));
                selectionsList.Add(new KeyValuePair<string, string>(
                    key: ExistingIpcOptionName,
                    value: existingIpcValue));
                selectionsList.Add(new KeyValuePair<string, string>(
                    key: NewIpcName,
                    value: bool.FalseString));
            }
            else
            {
                // With a null or empty value, ExistingIpc is re-added as string.Empty and any
                // NewIpc entry is kept as it is. After a reset, the null written by
                // ResetIpcUserSelection ends up as an empty string here.
                selectionsList.Add(new KeyValuePair<string, string>(
                key: ExistingIpcOptionName,
                value: string.Empty));
            }
            return selectionsList;
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => "S7_1500_Software_Controller" == d.DeviceTypeId);
        }
    }
}
