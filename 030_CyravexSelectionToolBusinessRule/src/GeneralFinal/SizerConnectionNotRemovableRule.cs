/*
 * Reports as an error each project containing a SizerDriveSystem device that has no Sizer
 * connection leading into it. SizerConnection finds those projects and splits them into conforming
 * and violating sets by the same test, so each project lands in exactly one set.
 * SizerConnectionNotRemovableRule runs this split in Then, after When has iterated the
 * SizerDriveSystem devices.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Rule;
// ReSharper disable ReturnTypeCanBeEnumerable.Global
// ReSharper disable LoopCanBeConvertedToQuery

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    class SizerConnection
    {
        /// <summary>
        /// Both sequences are built lazily with yield, so the graph is queried again each time a
        /// result is enumerated.
        /// </summary>
        public IEnumerable<Identifiable> GetConformingObjects(ISolutionGraph solutionGraph)
        {
            foreach (Project project in SizerProjects(solutionGraph))
            {
                if (this.HasConnections(solutionGraph, project))
                    yield return project;
            }
        }

        public IEnumerable<Identifiable> GetViolatingObjects(ISolutionGraph solutionGraph)
        {
            foreach (Project project in SizerProjects(solutionGraph))
            {
                if (!this.HasConnections(solutionGraph, project))
                    yield return project;
            }
        }

        /// <summary>
        /// Only direct incoming connections of type Sizer count; connections of other types do not.
        /// </summary>
        private bool HasConnections(ISolutionGraph solutionGraph, Identifiable project)
        {
            return solutionGraph
                .GetDirectIncomingConnections(project, conn => conn.ConnectionType == "Sizer")
                .Any();
        }

        /// <summary>
        /// Each SizerDriveSystem device is mapped to its parent project and repeats are dropped, so
        /// a project with several such devices is checked once.
        /// </summary>
        private static IEnumerable<Project> SizerProjects(ISolutionGraph solutionGraph)
        {
            return solutionGraph
                .GetIdentifiables<Device>()
                .Where(device => device.DeviceTypeId == "SizerDriveSystem")
                .Select(solutionGraph.GetParent<Project>)
                .Distinct();
        }
    }

    public class SizerConnectionNotRemovableRule : PureBaseDeviceRule
    {
        public SizerConnectionNotRemovableRule()
        {
            this.RuleType = "Error";
        }

        public override void Then()
        {
            SizerConnection sizerConnection = new SizerConnection();
            IEnumerable<Identifiable> conforming = sizerConnection.GetConformingObjects(this.SolutionGraph);
            IEnumerable<Identifiable> violating = sizerConnection.GetViolatingObjects(this.SolutionGraph);

            foreach (Identifiable conformingObject in conforming)
            {
                this.Conformities.Add(new RuleConformity { Object = conformingObject, Rule = this });
            }
            foreach (Identifiable violatingObject in violating)
            {
                this.ConstraintViolations.Add(new RuleConstraintViolation{ Object = violatingObject, Rule = this });
            }
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            // The result of IterateDevices is ignored, and When returns true whenever the base
            // check passes.
            this.IterateDevices(d => d.DeviceTypeId == "SizerDriveSystem");
            return true;
        }
    }
}
