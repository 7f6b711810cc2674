/*
 * Carries out the rules viewer's actions for one rule violation message. Capability checks and the
 * autocorrect, acknowledge and delete actions all go to the violations information service with
 * the stored violation. Navigation uses the rule's module name when the rule supports it, and Copy
 * builds a clipboard summary from the message's texts. Hide and HideAllOfType read the message's
 * IsHidden state to choose between Acknowledge, used when the message is not hidden, and
 * DisableAcknowledged, used when it is.
 */
using Cyravex.Base.Services;
using Cyravex.Business.Rules;
using Cyravex.Rule;
using Cyravex.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Model
{
    internal class RuleMessageSelectionStrategy : IMessageSelectionStrategy
    {
        private readonly MessageBase _message;
        private readonly ITextProvider<string> _textProvider;
        private readonly RuleConstraintViolation _violation;
        private readonly IRuleViolationsInformationService _violationsInformationService;

        public RuleMessageSelectionStrategy(IRuleViolationsInformationService violationsInformationService, ITextProvider<string> textProvider, MessageBase message, RuleConstraintViolation violation)
        {
            _violationsInformationService = violationsInformationService;
            _textProvider = textProvider;
            _message = message;
            _violation = violation;
        }

        private static string GetFormatText(Dictionary<string, string> textParts)
        {
            StringBuilder sb = new StringBuilder();
            // Column width is the longest label plus two; labels of 7 and 10 characters are both
            // padded to 12, so every value starts in the same column.
            int maxSize = textParts.Keys.Max(item => item.Length) + 2;
            foreach (var item in textParts)
            {
                sb.AppendLine($"{item.Key.PadRight(maxSize)}{item.Value}");
            }

            return sb.ToString();
        }

        public void AutoCorrect()
        {
            _violationsInformationService.ApplyAutoCorrection(_violation);
        }

        public bool CanAutoCorrect() => _violationsInformationService.HasAutoCorrection(_violation);

        public bool CanCopy() => true;

        public bool CanHide() => _violationsInformationService.CanViolationAcknowledge(_violation);

        /// <summary>
        /// Acknowledging a whole type uses the same permission check as hiding a single violation.
        /// </summary>
        public bool CanHideAllOfType() => _violationsInformationService.CanViolationAcknowledge(_violation);

        public bool CanNavigate() => _violation.Rule is IRuleWithNavigation;

        public bool CanDelete() => _violationsInformationService.CanBeDeleted(_violation);

        public void Copy()
        {
            Dictionary<String, String> textParts = new Dictionary<string, string>{
            { _textProvider.GetText("RVV.V.1"), _message.Details },
            { _textProvider.GetText("RVV.V.6"), _message.Solution },
            { _textProvider.GetText("RVV.V.3"), _message.SourceObjectTree},
            { _textProvider.GetText("RVV.V.5"), _message.MessageType }
        };

            string textToCopy = GetFormatText(textParts);
            // The result begins with a "=== type ===" line and a header line that ends in the
            // quoted source, followed by the aligned label rows.
            textToCopy = $"=== {_message.MessageType} ==={Environment.NewLine}{_message.Header} - '{_message.Source}'{Environment.NewLine}" + textToCopy;

            Clipboard.SetText(textToCopy);
        }

        public void Hide()
        {
            // Acknowledging a single violation needs the violated object: Identifiable is tested
            // first, then IdentifiableAssociation, and any other object type makes no service
            // call.
            if (_violation.Object is Business.SelectionTool.Model.Identifiable identifiableObject)
            {
                if (_message.IsHidden)
                {
                    _violationsInformationService.DisableAcknowledged(_violation, identifiableObject);
                }
                else
                {
                    _violationsInformationService.Acknowledge(_violation, identifiableObject);
                }

                return;
            }

            if (_violation.Object is Business.SelectionTool.Model.IdentifiableAssociation identifiable)
            {
                if (_message.IsHidden)
                {
                    _violationsInformationService.DisableAcknowledged(_violation, identifiable);
                }
                else
                {
                    _violationsInformationService.Acknowledge(_violation, identifiable);
                }

                return;
            }
        }

        public void HideAllOfType()
        {
            // Calls the service overloads that take no object argument, unlike Hide, which passes
            // the violated object.
            if (_message.IsHidden)
            {
                _violationsInformationService.DisableAcknowledged(_violation);
            }
            else
            {
                _violationsInformationService.Acknowledge(_violation);
            }
        }

        public void Navigate()
        {
            string? moduleName = (_violation.Rule as IRuleWithNavigation)?.ModuleName;
            // If the rule has no navigation, or its module name is null or empty, nothing happens.
            if (string.IsNullOrEmpty(moduleName))
            {
                return;
            }

            new Commands.Applications.NavigateToModuleCommand().Execute(moduleName);
        }

        public void Delete()
        {
            // Deletion is checked again here, so a call made without a prior CanDelete still never
            // deletes a violation the service refuses.
            if (_violationsInformationService.CanBeDeleted(_violation))
            {
                _violationsInformationService.Delete(_violation);
            }
        }

        /// <summary>
        /// True only for a handled violation whose rule type is not "UnobtrusiveError"; an
        /// unhandled violation always gives false.
        /// </summary>
        public bool HasErrors() => !_violation.UnHandled && _violation.RuleType != "UnobtrusiveError";
    }
}
