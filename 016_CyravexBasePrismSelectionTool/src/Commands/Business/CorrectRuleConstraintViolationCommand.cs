/*
 * Applies a rule's own correction to a single rule constraint violation inside a solution-graph
 * transaction. Execute first checks that the violation is set, that its rule implements the
 * correction interface, that the state machine is in a SelectionState, and that a device can be
 * found. It then swaps the violation's objects for the instances the SolutionGraph holds under the
 * same Id. It opens a transaction, runs Correct and then re-fires all rules on the device, rolling
 * back and logging if either step fails. Otherwise it closes the transaction and sends the
 * violations for that device.
 */
using Cyravex.Business.SelectionTool.Model;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.Logging;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    public class CorrectRuleConstraintViolationCommand : BaseCommand
    {
        /// <summary>
        /// Resolved from the ServiceLocator on the first read and cached; a value assigned through
        /// the setter is used instead of the locator.
        /// </summary>
        private IRuleViolationsInformationService _ruleViolationInformationService;

        public IRuleViolationsInformationService RuleViolationsInformationService
        {
            get => _ruleViolationInformationService ?? (_ruleViolationInformationService = ServiceLocator.GetInstance<IRuleViolationsInformationService>());
            set => _ruleViolationInformationService = value;
        }

        /// <summary>
        /// Lazily resolved and cached like the violations service; it owns the transaction that
        /// Execute opens, closes or rolls back.
        /// </summary>
        private ISolutionGraphAppComponent _solutionGraphAppComponent;

        public ISolutionGraphAppComponent SolutionGraphAppComponent
        {
            get => _solutionGraphAppComponent ?? (_solutionGraphAppComponent = ServiceLocator.GetInstance<ISolutionGraphAppComponent>());
            set => _solutionGraphAppComponent = value;
        }

        /// <summary>
        /// Re-declared with 'new' and forwarding to the base member, so reads and writes reach the
        /// same storage the base command uses.
        /// </summary>
        public new IStateMachineClientBusiness StateMachineClientBusiness
        {
            get => base.StateMachineClientBusiness;
            set => base.StateMachineClientBusiness = value;
        }

        public new Cyravex.Business.SelectionTool.Model.ISolutionGraph SolutionGraph
        {
            get => base.SolutionGraph;
            set => base.SolutionGraph = value;
        }

        public RuleConstraintViolation Violation { get; set; }

        public override bool CanExecute(object parameter)
        {
            // False when Violation is null or its rule cannot correct; Execute repeats this check
            // because it can be called without CanExecute.
            return Violation?.Rule is IRuleConstraintViolationCorrection;
        }

        public override void Execute(object parameter)
        {
            if (Violation == null)
            {
                throw new CommandException("Violation not set as command property!");
            }

            if (!(Violation.Rule is IRuleConstraintViolationCorrection))
            {
                throw new CommandException("The rule in the Violation has no correct method.");
            }

            if (!(StateMachineClientBusiness.GetCurrentState() is SelectionState))
            {
                throw new CommandException("The current state is not of type of SelectionState");
            }

            var device = GetDevice();
            if (null == device)
            {
                throw new CommandException("A device is not set in the current state.");
            }

            // Done before the transaction opens so that Correct and rule firing act on the graph's
            // own instances, not on copies held by the violation.
            UpdateBusinessObjects();

            SolutionGraphAppComponent.OpenTransaction("CorrectRuleConstraintViolation");

            // A failed correction rolls back, logs and returns without throwing, so the caller
            // sees no exception.
            if (!((IRuleConstraintViolationCorrection)Violation.Rule).Correct(Violation))
            {
                SolutionGraphAppComponent.RollbackTransaction();
                GLog.Error(this, new CommandException("The rule constraint violation correction was not successful."));
                return;
            }

            // Even a successful correction is undone if firing all rules on the device fails
            // afterwards.
            if (!SolutionGraphAppComponent.TryFireAllRules(device))
            {
                SolutionGraphAppComponent.RollbackTransaction();
                GLog.Error(this, new CommandException("The rule constraint violation correction was not successful."));
                return;
            }

            SolutionGraphAppComponent.CloseTransaction(new TransactionContext("CorrectRuleConstraintViolation"));
            SolutionGraphAppComponent.SendRuleConstraintViolations(false, device);
        }

        /// <summary>
        /// Object and Parent are replaced only when a graph match exists; InvolvedObjects is left
        /// null when it was null.
        /// </summary>
        private void UpdateBusinessObjects()
        {
            var obj = GetMatchingObjectFromGraph(Violation.Object);
            if (obj != null)
            {
                Violation.Object = obj;
            }

            var parent = GetMatchingObjectFromGraph(Violation.Parent);
            if (parent != null)
            {
                Violation.Parent = parent;
            }

            if (Violation.InvolvedObjects != null)
            {
                // ToArray materialises the lazy Select so the lookups run once, here, instead of
                // on each later enumeration.
                Violation.InvolvedObjects = MapObjects(Violation.InvolvedObjects).ToArray();
            }
        }

        private IEnumerable<object> MapObjects(IEnumerable<object> source)
        {
            // Items with no graph match, including non-GraphElement values, are kept unchanged in
            // their positions.
            return source.Select(x => GetMatchingObjectFromGraph(x) ?? x);
        }

        /// <summary>
        /// Looks up the element's Id first as an Identifiable and then as an
        /// IdentifiableAssociation; an Identifiable wins when both exist, and null means no match
        /// or not a GraphElement.
        /// </summary>
        private GraphElement GetMatchingObjectFromGraph(object obj)
        {
            var graphElement = obj as GraphElement;
            if (graphElement == null)
            {
                return null;
            }

            var identifiable = SolutionGraph.GetIdentifiable<Cyravex.Business.SelectionTool.Model.Identifiable>(graphElement.Id);
            var identifiableAssociation = SolutionGraph.GetIdentifiableAssociation<Cyravex.Business.SelectionTool.Model.IdentifiableAssociation>(graphElement.Id);

            if (identifiable != null)
            {
                return identifiable;
            }

            if (identifiableAssociation != null)
            {
                return identifiableAssociation;
            }

            return null;
        }

        private Cyravex.Business.SelectionTool.Model.Device GetDevice()
        {
            // The cast cannot fail here because Execute has already checked the state type before
            // calling this.
            var selectionState = (SelectionState)StateMachineClientBusiness.GetCurrentState();
            // With no device in the selection, the parent of the first selected object is used;
            // an empty selection leaves the device unset here.
            var device = selectionState.SelectedObjects.OfType<Cyravex.Business.SelectionTool.Model.Device>().FirstOrDefault()
                         ?? (selectionState.SelectedObjects.Any() ? SolutionGraph.GetParent<Cyravex.Business.SelectionTool.Model.Device>(selectionState.SelectedObjects.First()) : null);

            if (device == null)
            {
                // Last fallback: the violations service resolves the violation itself to an
                // identifiable, used only if that is a Device.
                device = RuleViolationsInformationService.GetIdentifiable(Violation) as Cyravex.Business.SelectionTool.Model.Device;
            }

            return device;
        }
    }
}
