/*
 * Moves devices under a target project by pointing their incoming edges from other projects at
 * Target. Devices and Target must be set first: CheckExecuteParameter throws a CommandException
 * when either is missing. It returns true only when some device has a Project parent other than
 * Target. ExecuteInternal rewrites those edges and updates the last write time of each old parent
 * and of Target.
 */
using System.Collections.Generic;
using System.Linq;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    public class MoveDevicesCommand : BusinessCommand
    {
        /// <summary>
        /// This id names both the action context and the transaction context.
        /// </summary>
        private const string CommandId = "SGA.MoveDevicesOrProjects";

        public IEnumerable<Device> Devices { get; set; }

        protected override string CommandActionContext
        {
            get
            {
                return CommandId;
            }
        }

        public Project Target { get; set; }

        protected override void ActionAfterTransactionContextAction()
        {
        }

        protected override bool CanExecuteInternal(object parameter)
        {
            return true;
        }

        protected override bool CheckExecuteParameter(object parameter)
        {
            if (null == Target)
            {
                throw new CommandException("Target is null");
            }

            if (Devices == null || !Devices.Any())
            {
                throw new CommandException("Devices is null or empty");
            }

            // A device whose only Project parent is already Target does not count, so if all
            // devices are already under Target this returns false.
            return
                Devices.Select(device =>
                    SolutionGraph.GetIncomingEdges(device)
                    .Select(edge => edge.Source as Project)
                ).Any(parents =>
                    parents.Any(
                        parent => null != parent && parent != Target
                        )
                );
        }

        protected override CommandResult ExecuteInternal(object parameter)
        {
            foreach (Device device in Devices)
            {
                foreach (var edge in SolutionGraph.GetIncomingEdges(device))
                {
                    var oldParent = edge.Source as Project;
                    // Edges from non-project sources, and edges already coming from Target, are
                    // left as they are.
                    if (null == oldParent || oldParent == Target)
                    {
                        continue;
                    }
                    // This runs once per moved edge, so an old parent with several moved devices
                    // is updated more than once.
                    BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, oldParent);
                    edge.Source = Target;
                }
            }

            // Target is updated once after the loop, even if no edge was changed.
            BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, Target);

            var transactionContext = new TransactionContext(CommandId);
            return new CommandResult
            {
                TransactionContext = transactionContext,
                Facts = new[] { Target }
            };
        }
    }
}
