/*
 * Wraps one rule constraint violation as a rules-viewer message. Header, details, solution and
 * hidden state are fetched from the violations information service on each read, while identifier
 * and type come straight from the violation. For a violation on a graph element, the constructor
 * also builds a source name and a source tree label from product texts and the solution graph.
 * Actions go to a RuleMessageSelectionStrategy built over this message, and GetGoToObjects exposes
 * the violation's involved objects for go-to handling.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Model;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.Text;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Model
{
    internal class RuleMessage : MessageBase, IGoToHandler
    {
        private readonly ISolutionGraph _solutionGraph;
        private readonly ITextProvider<string> _textProvider;
        private readonly RuleConstraintViolation _violation;
        private readonly IRuleViolationsInformationService _violationsInformationService;

        public RuleMessage(RuleConstraintViolation violation, IRuleViolationsInformationService violationsInformationService,
            IProductService productService, ILocaleAppComponent localeAppComponent, ISolutionGraph solutionGraph
            , ITextProvider<string> textProvider, bool canPublishGoTo)
        {
            _violation = violation;
            _violationsInformationService = violationsInformationService;
            _solutionGraph = solutionGraph;
            _textProvider = textProvider;
            // If the violated object is not a graph element, the constructor stops here, setting
            // only SelectionStrategy, so Source and SourceObjectTree stay null and CanPublishGoTo
            // stays false.
            if (violation.Object is not GraphElement)
            {
                SelectionStrategy = new RuleMessageSelectionStrategy(violationsInformationService, textProvider, this, violation);
                return;
            }

            // For a device, the first part of SourceObjectTree is the product service's text for
            // its DeviceTypeId in the current culture; other graph elements use their Name, so the
            // result reads like "label (A > B > C)".
            var device = violation.Object as Device;
            GraphElement element = (GraphElement)violation.Object;
            string objectTypeId = device != null ? productService.GetText(device.DeviceTypeId, localeAppComponent.CurrentCulture) : element.Name;
            string deviceNameTree = GetDeviceNameTree(element);
            SourceObjectTree = objectTypeId + " (" + deviceNameTree + ")";
            Source = element.Name;
            CanPublishGoTo = canPublishGoTo;
            SelectionStrategy = new RuleMessageSelectionStrategy(violationsInformationService, textProvider, this, violation);
        }

        /// <summary>
        /// These capability flags are forwarded to the strategy on each read, so they follow the
        /// service's current answers.
        /// </summary>
        public override bool CanAutoCorrect => SelectionStrategy.CanAutoCorrect();

        public override bool CanHide => SelectionStrategy.CanHide();

        public override bool CanNavigate => SelectionStrategy.CanNavigate();

        public override bool CanDelete => SelectionStrategy.CanDelete();

        public override bool CanPublishGoTo { get; }

        public override string Details => _violationsInformationService.GetRuleDetailsText(_violation);

        public override string Header => _violationsInformationService.GetRuleDescriptionText(_violation);

        /// <summary>
        /// Hidden state is whatever the service reports as acknowledged for this violation; this
        /// class does not store it.
        /// </summary>
        public override bool IsHidden => _violationsInformationService.IsAcknowledged(_violation);

        public override string Identifier => _violation.RuleName;

        public override string MessageType => _violation.RuleType;

        /// <summary>
        /// Null when the violation's rule does not implement IRuleWithNavigation.
        /// </summary>
        public override string NavigationTextId => (_violation.Rule as Business.Rules.IRuleWithNavigation)?.TextId;

        public override IMessageSelectionStrategy SelectionStrategy { get; }

        public override string Solution => _violationsInformationService.GetRuleSolutionText(_violation);

        public override string Source { get; }

        public override string SourceObjectTree { get; }

        /// <summary>
        /// Gets the device name tree for the given GraphElement.
        /// </summary>
        /// <param name="graphElement">The GraphElement to get the device name tree for.</param>
        /// <returns>The device name tree for the GraphElement.</returns>
        private string GetDeviceNameTree(GraphElement graphElement)
        {
            // An Identifiable element is listed by its own solution tree; any other element uses
            // the tree of its parent Device, or just its own name when it has no parent device.
            // Names are joined with " > ", as in "Site > Rack > Drive".
            Identifiable? identifiable = graphElement as Identifiable;
            if (identifiable is null)
            {
                Device? device = _solutionGraph.GetParent<Device>(graphElement);
                return device is null ? graphElement?.Name : string.Join(" > ", _solutionGraph.GetSolutionTree(device).Select(item => item.Name));
            }

            return string.Join(" > ", _solutionGraph.GetSolutionTree(identifiable).Select(item => item.Name));
        }

        public override string GetText(string id)
        {
            return _textProvider.GetText(id);
        }

        public IEnumerable<Cyravex.IIdentifiable<string>> GetGoToObjects()
        {
            // Only involved objects that implement IIdentifiable<string> are returned, and a null
            // list gives an empty sequence.
            return _violation.InvolvedObjects?.OfType<IIdentifiable<string>>() ?? Enumerable.Empty<IIdentifiable<string>>();
        }

        public RuleConstraintViolation GetViolation() => _violation;
    }
}
