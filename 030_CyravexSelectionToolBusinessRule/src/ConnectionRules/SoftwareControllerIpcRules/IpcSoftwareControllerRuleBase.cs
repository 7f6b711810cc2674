/*
 * Shared base for rules that check an IPC against the software controller connected to it. When
 * waits until the auto phases of both the S71500 software controller and the IPC have completed.
 * Then runs the subclass's CheckForViolations once per device whose type the product service
 * reports as an IPC. The helpers resolve the connected controller's article number, look up the
 * matching IPC entry in SoftwareControllerIpcMapper and read the IPC's own article number, each
 * returning null when a link is missing.
 */
using System.Diagnostics;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Specific.Controller.S71500;
using Cyravex.Business.ValueObjects;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ConnectionRules.SoftwareControllerIpcRules
{
    public abstract class IpcSoftwareControllerRuleBase : BaseRule
    {
        #region Protected Instance Methods

        /// <summary>
        /// Called once per IPC device from Then. An implementation is expected to record its
        /// outcome through AddConformity or AddViolation.
        /// </summary>
        protected abstract void CheckForViolations(Device device);

        protected void AddConformity(Device device)
        {
            Conformities.Add(new RuleConformity
            {
                Object = device,
                Rule = this
            });
        }

        /// <summary>
        /// The involved objects are stored as given, in order, so subclasses decide what
        /// accompanies the device, for example its name and a text collection.
        /// </summary>
        protected void AddViolation(Device device, params object[] involvedObjects)
        {
            var violation = new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = involvedObjects
            };

            ConstraintViolations.Add(violation);
        }

        protected string? GetConnectedSoftwareController(Device ipc)
        {
            // Only the first connection of type "SoftwareControllerIpc" is used; any further one
            // is ignored.
            var connection = SolutionGraph.GetConnections(ipc).FirstOrDefault(c => c.ConnectionType == "SoftwareControllerIpc");
            if (connection == null)
                return null;

            // connection only has references to the connected graph elements' ids, not the elements themselves
            // so we need to retrieve the source device via the id
            var device = SolutionGraph.GetIdentifiable<Device>(connection.Source.Id);
            if (device == null)
                return null;
            
            // The controller's article number is taken from the first article of the source
            // device, searched in the whole solution graph.
            var softwareControllerArticle = device.GetArticlesAll<Article>(SolutionGraph).FirstOrDefault();
            if (softwareControllerArticle == null)
                return null;

            return softwareControllerArticle.Mlfb;
        }

        protected Cyravex.Business.SelectionTool.Specific.Controller.S71500.Ipc? GetIpcMapping(string softwareControllerMlfb, string ipcDeviceTypeId)
        {
            // Two-step lookup: first the mapping whose controller list contains the number, then,
            // within it, the first fitting IPC with the same device type id. If either step finds
            // nothing, the result is null.
            var matchingMapping = SoftwareControllerIpcMapper.Mappings.FirstOrDefault(m => m.SoftwareControllerMlfbs.Contains(softwareControllerMlfb));
            return matchingMapping?.FittingIpcs.FirstOrDefault(m => m.DeviceTypeId == ipcDeviceTypeId);
        }

        protected string? GetIpcMlfb(Device ipc)
        {
            // Only ordered modules are considered, and the first one supplies the IPC's article
            // number.
            var ipcArticle = ipc.GetArticlesAllWithOrderOnly<Module>(SolutionGraph).FirstOrDefault();
            return ipcArticle?.Mlfb;
        }
        #endregion
        #region Public Instance Methods

        public override void Then()
        {
            base.Then();

            // The filter is lazy, so each IPC is checked as the loop reaches it rather than after
            // all IPCs are collected.
            var devices = SolutionGraph.GetIdentifiables<Device>().Where(IsIpc);
            foreach (var device in devices)
                CheckForViolations(device);

        }

        private bool IsIpc(Device device)
        {
            return ProductService.IsIpcDeviceType(device.DeviceTypeId);
        }

        [DebuggerNonUserCode]
        public override bool When()
        {
            if (!base.When())
                return false;
            
            // Both auto phases must have marked themselves done; otherwise the rule does not fire.
            if (!IsDone<S71500_Software_Controller.Auto.AllAutoRulesCompletedRule>())
                return false;

            if (!IsDone<Ipc.Auto.AllAutoRulesCompletedRule>())
                return false;

            return true;
        }
        #endregion
    }
}
