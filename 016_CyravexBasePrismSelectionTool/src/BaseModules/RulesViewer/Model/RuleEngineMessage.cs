/*
 * Adapts a rule-engine IMessage for the rules viewer. The constructor turns the message's
 * associated graph element into a source name and a " > "-joined path through the solution graph.
 * Header, details, solution text and hidden state are computed on every read by the nested
 * RuleInformation. RuleInformation builds a text key from a shortened rule name, a Rules. or
 * Messages. prefix and a suffix, looks the key up through the product service and fills its
 * placeholders with the message's involved objects. Hidden state is a list of rule names stored in
 * the AcknowledgedInfoRuleConstraintViolations property of the associated element or of the
 * solution.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.ValueObjects;
using Cyravex.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Text;

#endregion

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Model
{
    internal class RuleEngineMessage : MessageBase
    {
        #region Constructors

        public RuleEngineMessage(IMessage message, IProductService productService, ILocaleAppComponent localeAppComponent,
            ISolutionGraph solutionGraph, ITextProvider<string> textProvider, bool canPublishGoTo, 
            ITextAppComponent textAppComponent)
        {
            _message = message;
            _solutionGraph = solutionGraph;
            _textProvider = textProvider;
            // RuleInformation is created before the early return below, so the computed text and
            // hidden-state properties also work for messages without an associated element.
            _ruleInformation = new RuleInformation(_solutionGraph, productService, localeAppComponent, textAppComponent);

            GraphElement? graphElement = message.AssociatedObject.Identifiable;

            // Without an associated graph element the constructor stops early, setting only
            // SelectionStrategy so that the Can* properties stay readable.
            if (null == graphElement)
            {
                SelectionStrategy = new RuleEngineMessageSelectionStrategy(textProvider, this);
                return;
            }

            // A device's source tree starts with its localized device type text; any other element
            // starts with its own name. For example, base name "Drive" with path names "A" and "B"
            // gives "Drive (A > B)".
            Device? device = message.AssociatedObject.Identifiable as Device;
            string baseName = null != device
                ? productService.GetText(device.DeviceTypeId, localeAppComponent.CurrentCulture)
                : graphElement.Name;
            string deviceNameTree = GetDeviceNameTree(graphElement);

            SourceObjectTree = $"{baseName} ({deviceNameTree})";
            Source = graphElement.Name;
            // Set only when an element exists; on the early-return path CanPublishGoTo, Source and
            // SourceObjectTree keep their defaults of false, null and null.
            CanPublishGoTo = canPublishGoTo;
            SelectionStrategy = new RuleEngineMessageSelectionStrategy(textProvider, this);
        }

        #endregion

        #region Properties

        #region Overrides

        public override bool CanAutoCorrect => SelectionStrategy.CanAutoCorrect();

        public override bool CanHide => SelectionStrategy.CanHide();

        public override bool CanNavigate => SelectionStrategy.CanNavigate();

        public override bool CanDelete => SelectionStrategy.CanDelete();

        public override bool CanPublishGoTo { get; }

        /// <summary>
        /// Details, Header, IsHidden and Solution are recomputed on each read, so changes to the
        /// acknowledgement lists show up without rebuilding the message.
        /// </summary>
        public override string Details => _ruleInformation.GetRuleDetailsText(_message);

        public override string Header => _ruleInformation.GetRuleDescriptionText(_message);

        public override bool IsHidden => _ruleInformation.IsAcknowledged(_message);

        /// <summary>
        /// Prefers OldRuleId and falls back to TextId when OldRuleId is null, empty or whitespace,
        /// the same test GetPrefix uses.
        /// </summary>
        public override string Identifier => string.IsNullOrWhiteSpace(_message.OldRuleId) ? _message.TextId : _message.OldRuleId;

        public override string MessageType => MapRuleType(_message.Type);

        public override string NavigationTextId => "";

        public override IMessageSelectionStrategy SelectionStrategy { get; }

        public override string Solution => _ruleInformation.GetRuleSolutionText(_message);

        public override string Source { get; }

        public override string SourceObjectTree { get; }

        #endregion

        #endregion

        #region Fields

        private readonly IMessage _message;

        private readonly RuleInformation _ruleInformation;

        private readonly ISolutionGraph _solutionGraph;

        private readonly ITextProvider<string> _textProvider;

        #endregion

        #region Methods

        /// <summary>
        /// An element that is not Identifiable is shown by the solution path of the parent Device
        /// found through the graph; if there is none, only the element's own name is returned. An
        /// Identifiable element gets its own path.
        /// </summary>
        private string GetDeviceNameTree(GraphElement graphElement)
        {
            if (graphElement is not Identifiable identifiable)
            {
                Device? device = _solutionGraph.GetParent<Device>(graphElement);
                if (null == device)
                {
                    return graphElement?.Name;
                }

                return string.Join(" > ",
                    _solutionGraph.GetSolutionTree(device).Select(item => item.Name));
            }

            return string.Join(" > ", _solutionGraph.GetSolutionTree(identifiable).Select(item => item.Name));
        }

        /// <summary>
        /// Delegates to the injected provider; unlike the product-service lookups in
        /// RuleInformation, no culture is passed.
        /// </summary>
        public override string GetText(string id)
        {
            return _textProvider.GetText(id);
        }

        /// <summary>
        /// MessageType values not listed map to "Info" instead of throwing.
        /// </summary>
        private static string MapRuleType(MessageType messageType)
        {
            return messageType switch
            {
                Cyravex.Business.SelectionTool.RulePrototype.MessageType.Info => "Info",
                Cyravex.Business.SelectionTool.RulePrototype.MessageType.Warning => "Warning",
                Cyravex.Business.SelectionTool.RulePrototype.MessageType.Error => "Error",
                _ => "Info"
            };
        }

        #endregion

        /// <summary>
        /// Holds the services needed to turn a message into localized texts and to read or change
        /// its acknowledged state. It keeps no per-message state, so every call receives the
        /// message it works on.
        /// </summary>
        private sealed class RuleInformation
        {
            #region Constructors

            public RuleInformation(ISolutionGraph solutionGraph, IProductService productService,
                ILocaleAppComponent localeAppComponent, ITextAppComponent textComponent)
            {
                SolutionGraph = solutionGraph;
                ProductService = productService;
                LocaleAppComponent = localeAppComponent;
                TextComponent = textComponent;
            }

            #endregion

            #region Properties

            private ILocaleAppComponent LocaleAppComponent { get; }

            private IProductService ProductService { get; }

            private ISolutionGraph SolutionGraph { get; }

            private ITextAppComponent TextComponent { get; }

            #endregion

            #region Methods

            /// <summary>
            /// Converts each involved object to display text with GetText(object) and returns the
            /// results as a list; a null input yields null.
            /// </summary>
            private IEnumerable<string>? FilterInvolvedObjects(IEnumerable<object>? involvedObjects)
            {
                if (involvedObjects == null)
                {
                    return null;
                }

                return involvedObjects.Select(GetText).ToList();
            }

            /// <summary>
            /// Returns the format string unchanged when the message has no involved objects or the
            /// string is null or empty. Otherwise the involved objects fill placeholders by
            /// position. For example, "{0} on {1}" with a slot named S1 and a device D (type text
            /// T) gives "S1 on D (T)". A malformed string or a placeholder index beyond the object
            /// count throws a FormatException inside string.Format; the catch then returns the raw
            /// string.
            /// </summary>
            private string? FormatRuleText(IMessage message, string? formatString)
            {
                if (message.InvolvedObjects == null || string.IsNullOrEmpty(formatString))
                {
                    return formatString;
                }

                IEnumerable<string>? involvedObjectStrings = FilterInvolvedObjects(message.InvolvedObjects);

                try
                {
                    // involvedObjectStrings is not null here, because a null InvolvedObjects
                    // already returned above.
                    return string.Format(formatString, involvedObjectStrings.Cast<object>().ToArray());
                }
                catch
                {
                    return formatString;
                }
            }

            /// <summary>
            /// Shortens OldRuleId into the rule name used for text keys and acknowledgement lists;
            /// without an OldRuleId the TextId is used unchanged. The checks run in order, so a
            /// name containing both .Networks and .Business. takes the .Networks branch.
            /// </summary>
            private string GetRuleName(IMessage message)
            {
                if (!string.IsNullOrWhiteSpace(message.OldRuleId))
                {
                    string ruleName = message.OldRuleId;

                    if (ruleName.Contains(".Networks"))
                    {
                        // Drops the first 32 characters and then every ".Networks" occurrence; a
                        // name shorter than 32 characters makes Substring throw
                        // ArgumentOutOfRangeException.
                        return ruleName.Substring(32).Replace(".Networks", "");
                    }

                    if (ruleName.Contains(".Business."))
                    {
                        return GetShortRuleName(ruleName, ".Business.");
                    }

                    if (ruleName.Contains(".Product."))
                    {
                        return GetShortRuleName(ruleName, ".Product.");
                    }

                    return ruleName;
                }

                return message.TextId;
            }

            /// <summary>
            /// Returns everything after the first occurrence of matchString. For example,
            /// "A.Business.Rule1" with ".Business." gives "Rule1". Callers reach this only after
            /// Contains found the match string.
            /// </summary>
            private string GetShortRuleName(string ruleName, string matchString)
            {
                if (string.IsNullOrEmpty(ruleName))
                {
                    throw new ArgumentNullException(nameof(ruleName));
                }

                if (string.IsNullOrEmpty(matchString))
                {
                    throw new ArgumentNullException(nameof(matchString));
                }

                int index = ruleName.IndexOf(matchString, StringComparison.InvariantCulture);
                return ruleName.Substring(index + matchString.Length);
            }

            /// <summary>
            /// Adds the rule name to the element's acknowledgement list, creating a new one-item
            /// list when the property is missing or not a ScalarTypeList&lt;object&gt;. A name
            /// already in the list returns early, so this path adds no duplicates. After the
            /// in-place Add, the list is also written back through SetProperty.
            /// </summary>
            private void HideViolationForBusinessObject(IMessage message, IGraphElement parent)
            {
                ScalarTypeList<object>
                    acknowledgedInfos = parent.GetProperty("AcknowledgedInfoRuleConstraintViolations") as ScalarTypeList<object>;
                string ruleName = GetRuleName(message);

                if (acknowledgedInfos != null)
                {
                    if (acknowledgedInfos.Contains(ruleName))
                    {
                        return;
                    }

                    acknowledgedInfos.Add(ruleName);
                    parent.SetProperty("AcknowledgedInfoRuleConstraintViolations",
                        acknowledgedInfos.ToScalarTypeList());
                }
                else
                {
                    ScalarTypeList<object> ruleNames = new ScalarTypeList<object>
                    {
                        ruleName
                    };
                    parent.SetProperty("AcknowledgedInfoRuleConstraintViolations", ruleNames);
                }
            }

            /// <summary>
            /// The element is checked first and then the solution, so a rule acknowledged on the
            /// solution is hidden for every element.
            /// </summary>
            private bool IsAcknowledged(GraphElement businessObject, IMessage message, ISolutionGraph solutionGraph)
            {
                ArgumentNullException.ThrowIfNull(businessObject, nameof(businessObject));
                ArgumentNullException.ThrowIfNull(message, nameof(message));

                if (IsAcknowledged(message, businessObject))
                {
                    return true;
                }

                Solution? solution = solutionGraph.GetSolution();
                return IsAcknowledged(message, solution);
            }

            /// <summary>
            /// A null element, a missing property or a property of another type all count as not
            /// acknowledged.
            /// </summary>
            private bool IsAcknowledged(IMessage message, GraphElement? businessObject)
            {
                if (null == businessObject)
                {
                    return false;
                }

                ScalarTypeList<object>
                    acknowledgedInfos = businessObject.GetProperty("AcknowledgedInfoRuleConstraintViolations") as ScalarTypeList<object>;
                string ruleName = GetRuleName(message);
                return acknowledgedInfos != null && acknowledgedInfos.Contains(ruleName);
            }

            /// <summary>
            /// Removes the rule name from the element's list and writes the list back through
            /// SetProperty; returns without change when no list exists.
            /// </summary>
            private void ShowViolationForBusinessObject(IMessage message, IGraphElement parent)
            {
                ScalarTypeList<object>
                    acknowledgedInfos = parent.GetProperty("AcknowledgedInfoRuleConstraintViolations") as ScalarTypeList<object>;
                if (acknowledgedInfos == null)
                {
                    return;
                }

                string ruleName = GetRuleName(message);
                acknowledgedInfos.Remove(ruleName);

                parent.SetProperty("AcknowledgedInfoRuleConstraintViolations",
                    acknowledgedInfos.ToScalarTypeList());
            }

            /// <summary>
            /// Adds the prefix and suffix only where missing, so keys that already carry them are
            /// not doubled. ("Rule1", "Rules.", ".Details") gives "Rules.Rule1.Details", while
            /// "Rules.Rule1.Details" is returned unchanged. An empty rule name throws, and
            /// GetRuleText lets the exception propagate.
            /// </summary>
            private string TryAddPreAndSuffix(string ruleName, string prefix, string suffix)
            {
                if (string.IsNullOrEmpty(ruleName))
                {
                    throw new ArgumentNullException(nameof(ruleName));
                }

                if (string.IsNullOrEmpty(prefix))
                {
                    throw new ArgumentNullException(nameof(prefix));
                }

                if (string.IsNullOrEmpty(suffix))
                {
                    throw new ArgumentNullException(nameof(suffix));
                }

                string result = ruleName;

                if (!result.StartsWith(prefix))
                {
                    result = prefix + result;
                }

                if (!result.EndsWith(suffix))
                {
                    result += suffix;
                }

                return result;
            }

            #endregion

            #region Internals

            /// <summary>
            /// Un-acknowledges at both levels, first the solution when one exists and then the
            /// associated element, because either list alone keeps the message hidden.
            /// </summary>
            public void DisableAcknowledged(IMessage message)
            {
                Solution? solution = SolutionGraph.GetSolution();
                if (null != solution)
                {
                    ShowViolationForBusinessObject(message, solution);
                }

                ShowViolationForBusinessObject(message, message.AssociatedObject.Identifiable);
            }

            public void DisableAcknowledged(IMessage message, Identifiable identifiable)
            {
                ShowViolationForBusinessObject(message, identifiable);
            }

            public void DisableAcknowledged(IMessage message, IdentifiableAssociation identifiableAssociation)
            {
                ShowViolationForBusinessObject(message, identifiableAssociation);
            }

            /// <summary>
            /// Only a Device yields a name; any other Identifiable, or null, yields null.
            /// </summary>
            private static string? GetIdentifiableName(Identifiable? identifiable)
            {
                return (identifiable as Device)?.Name;
            }

            /// <summary>
            /// A device is described by its localized product type text; any other input falls
            /// through to GetIdentifiableName and so gives null.
            /// </summary>
            public string? GetIdentifiableProductTypeText(Identifiable? identifiable)
            {
                if (identifiable is Device device)
                {
                    return ProductService.GetText(device.ProductType, LocaleAppComponent.CurrentCulture);
                }

                return GetIdentifiableName(identifiable);
            }

            public string GetRuleDescriptionText(IMessage message)
            {
                return GetRuleText(message, TextExtensions.Suffix.Description);
            }

            public string GetRuleDetailsText(IMessage message)
            {
                return GetRuleText(message, TextExtensions.Suffix.Details);
            }

            /// <summary>
            /// The solution text falls back to an empty string when no translation exists, while
            /// description and details fall back to the key itself.
            /// </summary>
            public string GetRuleSolutionText(IMessage message)
            {
                return GetRuleText(message, TextExtensions.Suffix.Solution, string.Empty);
            }

            /// <summary>
            /// Builds the full key, looks it up, and treats a result equal to the key as having no
            /// translation. For example, OldRuleId "X.Product.Check" with the .Description suffix
            /// gives rule name "Check", prefix "Rules." and key "Rules.Check.Description". If the
            /// lookup returns that key, the fallback is used; otherwise the text is formatted with
            /// the involved objects.
            /// </summary>
            private string GetRuleText(IMessage message, string suffix, string? fallbackValue = null)
            {
                string ruleName = GetRuleName(message);
                string prefix = GetPrefix(message);
                string fullRuleName = TryAddPreAndSuffix(ruleName, prefix, suffix);
                string? text = ProductService.GetIdText(fullRuleName, LocaleAppComponent.CurrentCulture);
                string fallback = fallbackValue ?? fullRuleName;

                return text != fullRuleName ? FormatRuleText(message, text)! : fallback;
            }

            /// <summary>
            /// Messages with an OldRuleId use Rules. keys, and all others use Messages. keys.
            /// </summary>
            private static string GetPrefix(IMessage message)
            {
                return string.IsNullOrWhiteSpace(message.OldRuleId)
                    ? TextExtensions.MessagesPrefix
                    : TextExtensions.RulesPrefix;
            }

            /// <summary>
            /// Turns one involved object into display text by its runtime type, testing the cases
            /// in order. Dates use the current culture's short date pattern "d". Values with units
            /// pass through ConvertToNiceUnit before culture-aware formatting. A TextIdCollection
            /// becomes one line per resolved id. Anything not listed uses ToString().
            /// </summary>
            private string GetText(object? obj)
            {
                switch (obj)
                {
                    case null:
                        return string.Empty;

                    case Slot slot:
                        return slot.Name!;

                    case Article article:
                        return ProductService.GetIdText(article.Mlfb, LocaleAppComponent.CurrentCulture);

                    case Device device:
                        return $"{device.Name} ({ProductService.GetIdText(device.ProductType, LocaleAppComponent.CurrentCulture)})";

                    case DateTime date:
                        return date.ToString("d", LocaleAppComponent.CurrentCulture);

                    case ValueWithUnit valueWithUnit:
                        return valueWithUnit.ConvertToNiceUnit().AsDisplayValue(LocaleAppComponent.CurrentCulture);

                    case TextId formattableTextId:
                        // The static type TextId selects the overload below rather than calling
                        // this method again.
                        return GetText(formattableTextId);

                    case TextIdCollection textIdCollection:
                        IEnumerable<string> textIdList = textIdCollection.TextIds.Select(GetText);
                        return string.Join(Environment.NewLine, textIdList);

                    default:
                        return obj.ToString()!;
                }
            }

            /// <summary>
            /// Article, Mlfb and product type element ids are resolved by the product service in
            /// the current culture, and Message ids by the text component.
            /// </summary>
            private string GetText(TextId textId)
            {
                switch (textId.TextType)
                {
                    case TextTypes.Article:
                    case TextTypes.Mlfb:
                    case TextTypes.ProductTypeElement:
                        return ProductService.GetIdText(textId.Id, LocaleAppComponent.CurrentCulture);

                    case TextTypes.Message:
                        return TextComponent.GetText(textId.Id);

                    default:
                        // Other text types (hint, URL, feedback, short, description) have no
                        // resolver here and throw.
                        throw new ArgumentOutOfRangeException(nameof(textId), "Unknown Text Type");
                }
            }

            /// <summary>
            /// A null message, or a message without an associated element, is never reported as
            /// hidden.
            /// </summary>
            public bool IsAcknowledged(IMessage message)
            {
                if (message == null || null == message.AssociatedObject.Identifiable)
                {
                    return false;
                }

                return IsAcknowledged(message.AssociatedObject.Identifiable, message, SolutionGraph);
            }

            /// <summary>
            /// Acknowledging without an element records the rule on the solution, which by the
            /// check in IsAcknowledged hides it for every element.
            /// </summary>
            public void Acknowledge(IMessage message)
            {
                Solution? solution = SolutionGraph.GetSolution();
                HideViolationForBusinessObject(message, solution);
            }

            public void Acknowledge(IMessage message, Identifiable identifiable)
            {
                HideViolationForBusinessObject(message, identifiable);
            }

            public void Acknowledge(IMessage message, IdentifiableAssociation identifiableAssociation)
            {
                HideViolationForBusinessObject(message, identifiableAssociation);
            }

            public void RevertTransaction()
            {
                UndoWithRedoClearCommand command = new UndoWithRedoClearCommand();
                command.Execute(null);
            }

            #endregion

            /// <summary>
            /// Key parts combined by TryAddPreAndSuffix: GetPrefix chooses one of the two prefixes,
            /// and each text kind has its own suffix.
            /// </summary>
            private struct TextExtensions
            {
                #region Constants

                public const string RulesPrefix = "Rules.";
                public const string MessagesPrefix = "Messages.";

                #endregion

                public struct Suffix
                {
                    #region Constants

                    public const string Solution = ".Solution";

                    public const string Description = ".Description";

                    public const string Details = ".Details";

                    #endregion
                }
            }
        }
    }
}
