/*
 * Reports a Sizer project whose number of direct child devices plus child projects differs from
 * its SizerDevicesCount property. When returns true at the first mismatching project. Then finds
 * the first mismatching project again and records it as a violation.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
// ReSharper disable ReturnTypeCanBeEnumerable.Global
// ReSharper disable LoopCanBeConvertedToQuery

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal
{
    public class SizerProjectNotExtendibleRule : BaseRule
    {
        public SizerProjectNotExtendibleRule()
        {
            this.RuleType = "Error";
        }

        public override void Then()
        {
            base.Then();
            // Only the first project whose child count differs is reported, even if several differ.
            Project project = this.SolutionGraph
                .GetIdentifiables<Project>()
                .FirstOrDefault(p =>
                {
                    // The count is read through ToString and int.TryParse, so a stored integer and
                    // a numeric string both work, and a value that does not parse is skipped here.
                    // Example: SizerDevicesCount 3 with two devices and one subproject matches,
                    // while two devices and no subproject give 2 and are reported.
                    object countObject = p.GetProperty("SizerDevicesCount");
                    int count;
                    return countObject != null
                        && int.TryParse(countObject.ToString(), out count)
                        && this.SolutionGraph.GetChildren<Device>(p).Count()
                            + this.SolutionGraph.GetChildren<Project>(p).Count() != count;
                });

            this.ConstraintViolations.Add(new RuleConstraintViolation { Object = project, Rule = this });
        }

        public override bool When()
        {
            if (!base.When())
                return false;

            foreach (Project project in this.SolutionGraph.GetIdentifiables<Project>())
            {
                object expectedDeviceCountObject = project.GetProperty("SizerDevicesCount");

                if (expectedDeviceCountObject == null)
                    continue;

                int expectedDeviceCount;
                // In When, a count that does not parse ends the scan with false, so projects after
                // it are not checked even if they mismatch.
                if (!int.TryParse(expectedDeviceCountObject.ToString(), out expectedDeviceCount))
                    return false;

                var devices = this.SolutionGraph.GetChildren<Device>(project).ToList();
                var projects = this.SolutionGraph.GetChildren<Project>(project).ToList();

                if (devices.Count + projects.Count != expectedDeviceCount)
                    return true;
            }

            return false;
        }
    }
}
