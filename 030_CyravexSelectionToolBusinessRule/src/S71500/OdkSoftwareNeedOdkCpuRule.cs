/*
 * Checks whether an S7_1500 device linked to an Open Development Kit device through an
 * "EngineeringSoftware" connection also carries an ODK CPU. OnDeviceSelected gathers those
 * connections from the rule's SolutionGraph and resolves the device at each connection's Source.
 * It compares that device's type against three ODK device types, then searches the device's
 * modules for the "CpuOpenDevelopmentKit" article group. An ODK link without such a module yields
 * an Error naming the device. Every other case records a conformity instead.
 */
namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Business.SelectionTool.Model.Helper;
    using Rule;

    public class OdkSoftwareNeedOdkCpuRule : BaseDeviceRuleS71500
    {
        #region Public Constructors

        public OdkSoftwareNeedOdkCpuRule()
        {
            this.RuleType = "Error";
        }

        #endregion Public Constructors

        #region Private Methods

        private bool ContainsDeviceOdkCpu(Cyravex.Business.SelectionTool.Model.ISolutionGraph deviceGraph, Device device)
        {
            var allModules = device.GetArticlesAllWithOrderOnly<Module>(deviceGraph);
            // True as soon as one module matches; a device with no modules gives false.
            var hasOdkCpu = allModules.Any(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "CpuOpenDevelopmentKit"));

            if (hasOdkCpu)
                return true;

            return false;
        }

        private IEnumerable<Connection> GetExistingEngineeringSoftwareConnections(Device device)
        {
            // Reads connections from this.SolutionGraph, not from the device graph passed to
            // OnDeviceSelected, and keeps only those of type "EngineeringSoftware".
            return ConnectionHelper.GetConnections(this.SolutionGraph, device)
                .Where(conn => conn.ConnectionType == "EngineeringSoftware");
        }

        private bool IsAnyTargetDeviceOpenDevelopmentKitDevice(IEnumerable<Connection> connections)
        {
            var deviceTypes = new[] {
                    "OpenDevelopmentKit",
                    "OpenDevelopmentKitTarget",
                    "OpenDevelopmentKitTargetBundle"
                };

            // Each connection's Source id is looked up as a Device in SolutionGraph. An empty
            // connection list gives false.
            return connections
                .Select(connection => this.SolutionGraph.GetIdentifiable<Device>(connection.Source.Id))
                .Any(targetDevice => deviceTypes.Contains(targetDevice.DeviceTypeId));
        }
        #endregion Private Methods

        #region Protected Methods

        protected override void OnDeviceSelected(Cyravex.Business.SelectionTool.Model.ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);

            var engineeringSoftwareConnections = this.GetExistingEngineeringSoftwareConnections(device);

            var hasOdkDevice = this.IsAnyTargetDeviceOpenDevelopmentKitDevice(engineeringSoftwareConnections);

            // hasOdkCpu holds the negation: it is true when no module is in the ODK CPU group.
            // Together with an ODK link, that is the case reported as a violation.
            var hasOdkCpu = !this.ContainsDeviceOdkCpu(deviceGraph, device);

            if (hasOdkDevice && hasOdkCpu)
            {
                this.ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device,
                    Rule = this,
                    InvolvedObjects = new object[] { device.Name }
                });
            }
            else
            {
                this.Conformities.Add(new RuleConformity
                {
                    Object = device,
                    Rule = this
                });
            }
        }

        public override bool When()
        {
            var when = base.When();
            if (!when) return false;

            return this.IterateDevices(d => "S7_1500" == d.DeviceTypeId);
        }

        #endregion Protected Methods
    }
}
