/*
 * Answers what a rule-violation view needs to know about a RuleConstraintViolation: localized
 * description, details and solution texts, the element it concerns, whether it is acknowledged,
 * and auto-correction and deletion. Texts come from ProductService. The lookup key is a shortened
 * rule name with a "Rules." prefix and a suffix for each kind of text. Positional placeholders in
 * the text are filled with display strings made from the violation's involved objects.
 * Acknowledgement stores short rule names in the "AcknowledgedInfoRuleConstraintViolations"
 * property of graph elements, and the solution root is consulted as well as the violating object.
 * Correction and deletion are delegated to commands that run only after CanExecute allows them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Services;
using Cyravex.Base.Locale;
using Cyravex.Base.Text;
using Cyravex.Business;
using Cyravex.Business.Rules;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.ValueObjects;
using TextTypes = Cyravex.Business.ValueObjects.TextTypes;
using Cyravex.Graph;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.ServiceLocation;
using Cyravex.Shared.Units;
using Cyravex.Collections.Generic;

namespace Cyravex.Base.Prism.SelectionTool.Services
{
	public class RuleViolationsInformationService : IRuleViolationsInformationService
	{
		/// <summary>
		/// Parts of localization keys: "Foo" with the Description suffix becomes
		/// "Rules.Foo.Description".
		/// </summary>
		private struct RuleExtensions
		{
			public struct Suffix
			{
				public const string Solution = ".Solution";
				public const string Description = ".Description";
				public const string Details = ".Details";
			}

			public const string Prefix = "Rules.";
		}

		public RuleViolationsInformationService(ISolutionGraph solutionGraph, IProductService productService, ILocaleAppComponent localeAppComponent)
		{
			SolutionGraph = solutionGraph;
			ProductService = productService;
			LocaleAppComponent = localeAppComponent;
		}

		private ILocaleAppComponent LocaleAppComponent { get; }

		private IProductService ProductService { get; }

		private ISolutionGraph SolutionGraph { get; }

		/// <summary>
		/// Converts each involved object through GetText(object) and keeps the order, so list index
		/// i fills placeholder {i}. Null input gives null.
		/// </summary>
		private IEnumerable<string> FilterInvolvedObjects(IEnumerable<object> involvedObjects)
		{
			if (involvedObjects == null)
			{
				return null;
			}

			return involvedObjects.Select(GetText).ToList();
		}

		/// <summary>
		/// Fills a localized text's placeholders with involved-object texts. For example, "{0}
		/// exceeds {1}" with a device and a value gets the device's "Name (type)" text and the
		/// formatted value. Without involved objects, or with an empty text, the text comes back
		/// unchanged.
		/// </summary>
		private string FormatRuleText(RuleConstraintViolation violation, string formatString)
		{
			if (violation.InvolvedObjects is null || string.IsNullOrEmpty(formatString))
			{
				return formatString;
			}

			var involvedObjects = FilterInvolvedObjects(violation.InvolvedObjects);

			try
			{
				// The list becomes an object array so that each text binds to its own placeholder
				// instead of the whole list binding to {0}.
				return string.Format(formatString, involvedObjects.Cast<object>().ToArray());
			}
			catch
			{
				return formatString;	/* this is catching a string.Format exception. We do not know how many parameters we pass to string.Format in that case due to the fact, that we do not know the number of placeholders in teh string we need to format. We do not want to do string.Format before we know that we have enough parameters to pass to string.Format, since this would be the only check we would be able to perform. The problem here are escaped placeholders via '{{' and '}}'. Since we don't want to look into the string (this needs to be reimplemented in the former of 'string.Format'), it's just simpler to try-catch the exception and return unformatted string. This comment is suppression the warning 'CA1031:Do not catch general exception types'. */
			}
		}

		/// <summary>
		/// Shortens a full rule name for keys and acknowledgement lists. The checks run in order. A
		/// name containing ".Networks" loses its first 32 characters and every ".Networks".
		/// Otherwise the part after ".Business." or, failing that, after ".Product." is kept. Any
		/// other name is returned unchanged.
		/// </summary>
		private string GetRuleName(string ruleName)
		{
			if (ruleName.Contains(".Networks"))
			{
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

		/// <summary>
		/// Returns the text after the first occurrence of matchString: "A.Business.Rule.X" with
		/// ".Business." gives "Rule.X". Empty arguments throw.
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

			var startIndex = ruleName.IndexOf(matchString, StringComparison.InvariantCulture);
			var processorNameRemoved = ruleName.Substring(startIndex + matchString.Length);
			return processorNameRemoved;
		}

		/// <summary>
		/// Product definition ids are resolved by ProductService in the current culture, and text
		/// and message ids by the located ITextAppComponent. Any other text type throws.
		/// </summary>
		private string GetText(TextId textId)
		{
			switch(textId.TextType)
			{
				case TextTypes.ProductDefinition:
				    return ProductService.GetIdText(textId.Id, LocaleAppComponent.CurrentCulture);
				case TextTypes.Text:
				case TextTypes.Message:
				    return ServiceLocator.Current.GetInstance<ITextAppComponent>().GetText(textId.Id);
				default:
				    throw new ArgumentOutOfRangeException(nameof(textId), "Unknown text type");
			}
		}

		/// <summary>
		/// Marks a rule as acknowledged on parent by adding its short name to the stored list,
		/// creating the list on first use. A name already present returns early, so this path adds
		/// no duplicates.
		/// </summary>
		private void HideViolationForBusinessObject(RuleConstraintViolation violation, IGraphElement parent)
		{
			var existing = parent.GetProperty("AcknowledgedInfoRuleConstraintViolations") as ScalarTypeList<object>;

			var ruleName = GetRuleName(violation.RuleName);

			if (existing is not null)
			{
				if (existing.Contains(ruleName))
				{
					return; //When a business object is already excluded for a rule, there is nothing to be done.
				}

				existing.Add(ruleName);
				parent.SetProperty("AcknowledgedInfoRuleConstraintViolations", existing.ToScalarTypeList());
				return;
			}

			var list = new ScalarTypeList<object>() { ruleName };
			parent.SetProperty("AcknowledgedInfoRuleConstraintViolations", list);
		}

		/// <summary>
		/// Checks the violating element first and then the solution root, so an acknowledgement
		/// stored on either counts. A null element throws, while a null solution means not
		/// acknowledged.
		/// </summary>
		private bool IsAcknowledged(GraphElement businessObject, ISolutionGraph solutionGraph,
			string ruleName)
		{
			ArgumentNullException.ThrowIfNull(businessObject, nameof(businessObject));

			if (IsAcknowledged(businessObject, ruleName))
			{
				return true;
			}

			var solution = solutionGraph.GetSolution();

			return IsAcknowledged(solution, ruleName);
		}

		/// <summary>
		/// Compares against the short rule name, derived the same way as when acknowledging. A null
		/// element or a missing list means not acknowledged.
		/// </summary>
		private bool IsAcknowledged(GraphElement businessObject, string ruleName)
		{
			if (businessObject == null)
			{
				return false;
			}

			var excludedRules = businessObject.GetProperty("AcknowledgedInfoRuleConstraintViolations") as ScalarTypeList<object>;
			return excludedRules != null && excludedRules.Contains(GetRuleName(ruleName));
		}

		/// <summary>
		/// Removes the short rule name from parent's list and stores the list again. An element
		/// without a list is left alone.
		/// </summary>
		private void ShowViolationForBusinessObject(RuleConstraintViolation violation, IGraphElement parent)
		{
			var existing = parent.GetProperty("AcknowledgedInfoRuleConstraintViolations") as ScalarTypeList<object>;

			if (existing is null)
			{
				return;
			}

			var ruleName = GetRuleName(violation.RuleName);

			existing.Remove(ruleName);
			parent.SetProperty("AcknowledgedInfoRuleConstraintViolations", existing.ToScalarTypeList());
		}

		/// <summary>
		/// Adds the prefix and the suffix only when they are missing, so "Foo" and
		/// "Rules.Foo.Solution" both give "Rules.Foo.Solution" for the ".Solution" suffix.
		/// </summary>
		private string TryAddPreAndSuffix(string ruleName, string suffix, string prefix = RuleExtensions.Prefix)
		{
			if (string.IsNullOrEmpty(ruleName))
			{
				throw new ArgumentNullException(nameof(ruleName));
			}

			if (string.IsNullOrEmpty(suffix))
			{
				throw new ArgumentNullException(nameof(suffix));
			}

			if (string.IsNullOrEmpty(prefix))
			{
				throw new ArgumentNullException(nameof(prefix));
			}

			var completeRuleName = ruleName;
			if (!completeRuleName.StartsWith(prefix))
			{
				completeRuleName = prefix + completeRuleName;
			}

			if (!completeRuleName.EndsWith(suffix))
			{
				completeRuleName += suffix;
			}

			return completeRuleName;
		}

		/// <summary>
		/// Both acknowledgement and deletion depend solely on the type of the violated rule.
		/// </summary>
		public bool CanViolationAcknowledge(RuleConstraintViolation violation)
		{
			return violation.Rule is IAcknowledgeableRule;
		}

		public bool CanBeDeleted(RuleConstraintViolation violation)
		{
			return violation.Rule is IDeletableRule;
		}

		/// <summary>
		/// Clears the rule's acknowledgement from the solution root and from the violating object
		/// when that object is an Identifiable or IdentifiableAssociation, wherever it was stored.
		/// </summary>
		public void DisableAcknowledged(RuleConstraintViolation violation)
		{
			var solution = SolutionGraph.GetSolution();

			if (solution is not null)
			{
				ShowViolationForBusinessObject(violation, solution);
			}

			if (violation.Object is Identifiable identifiable)
			{
				ShowViolationForBusinessObject(violation, identifiable);
			}

			if (violation.Object is IdentifiableAssociation identifiableAssociation)
			{
				ShowViolationForBusinessObject(violation, identifiableAssociation);
			}
		}

		public void DisableAcknowledged(RuleConstraintViolation violation, Identifiable identifiable)
		{
			ShowViolationForBusinessObject(violation, identifiable);
		}

		public void DisableAcknowledged(RuleConstraintViolation violation,
			IdentifiableAssociation identifiableAssociation)
		{
			ShowViolationForBusinessObject(violation, identifiableAssociation);
		}

		/// <summary>
		/// Associations and plain identifiables are resolved to a device through
		/// SolutionGraph.GetDevice. Devices and networks are returned as they are.
		/// </summary>
		public IIdentifiable<string> GetIdentifiable(RuleConstraintViolation violation)
		{
			IIdentifiable<string> targetObject;

			if (violation.Object is IdentifiableAssociation association)
			{
				targetObject = SolutionGraph.GetDevice(association);
			}
			else if (violation.Object is Device device)
			{
				targetObject = device;
			}
			else
			{
				var identifiable = violation.Object as Identifiable;
				targetObject = identifiable is Network ? identifiable : SolutionGraph.GetDevice(identifiable);
			}

			return targetObject;
		}

		/// <summary>
		/// Returns a collection of all IDs involved in a violation. This can be more than one, if the violated rule could be extended to other device
		/// </summary>
		/// <param name="identifiable">The violated device.</param>
		/// <returns>Collection of strings containing the id of the identifiable and, if it is no device, the ids of its child devices and projects.</returns>
		public IEnumerable<string> GetAffectedIds(Identifiable identifiable)
		{
			// The element's own id always comes first. A device stops there, and anything else
			// adds its child device ids and then its child project ids.
			var ids = new List<string> { identifiable.Id };

			if (identifiable is Device)
			{
				return ids;
			}

			ids.AddRange(SolutionGraph.GetChildren<Device>(identifiable, false).Select(d => d.Id));
			ids.AddRange(SolutionGraph.GetChildren<Project>(identifiable, false).Select(p => p.Id));
			return ids;
		}

		public string GetIdentifiableName(RuleConstraintViolation violation)
		{
			return (GetIdentifiable(violation) as Device)?.Name;
		}

		/// <summary>
		/// A non-device falls back to GetIdentifiableName, which then yields null.
		/// </summary>
		public string GetIdentifiableProductTypeText(RuleConstraintViolation violation)
		{
			if (GetIdentifiable(violation) is Device device)
			{
				return ProductService.GetText(device.ProductType, LocaleAppComponent.CurrentCulture);
			}

			return GetIdentifiableName(violation);
		}

		public string GetRuleDescriptionText(RuleConstraintViolation violation)
		{
			return GetRuleDescriptionText(violation, LocaleAppComponent.CurrentCulture);
		}

		/// <summary>
		/// Wrapped rules supply their own header. Otherwise, a lookup result equal to the key
		/// counts as a missing translation, and the short rule name is returned unformatted.
		/// </summary>
		public string GetRuleDescriptionText(RuleConstraintViolation violation, CultureInfo cultureInfo)
		{
			ArgumentNullException.ThrowIfNull(violation, nameof(violation));

			if (violation.Rule is IRuleWrapper wrapper)
			{
				return wrapper.Header;
			}

			var ruleName = GetRuleName(violation.RuleName);
			var completeRuleName = TryAddPreAndSuffix(ruleName, RuleExtensions.Suffix.Description);
			var locText = ProductService.GetIdText(completeRuleName, cultureInfo);
			if (locText != completeRuleName)
			{
				return FormatRuleText(violation, locText);
			}

			return ruleName;
		}

		public string GetRuleDetailsText(RuleConstraintViolation violation)
		{
			return GetRuleDetailsText(violation, LocaleAppComponent.CurrentCulture);
		}

		public string GetRuleDetailsText(RuleConstraintViolation violation, CultureInfo cultureInfo)
		{
			ArgumentNullException.ThrowIfNull(violation, nameof(violation));

			if (violation.Rule is IRuleWrapper wrapper)
			{
				return wrapper.Description;
			}

			var ruleName = GetRuleName(violation.RuleName);
			var completeRuleName = TryAddPreAndSuffix(ruleName, RuleExtensions.Suffix.Details);
			var locText = ProductService.GetIdText(completeRuleName, cultureInfo);
			if (locText != completeRuleName)
			{
				return FormatRuleText(violation, locText);
			}

			return ruleName;
		}

		public string GetRuleName(RuleConstraintViolation violation)
		{
			return GetRuleName(violation.RuleName);
		}

		public string GetRuleSolutionText(RuleConstraintViolation violation)
		{
			return GetRuleSolutionText(violation, LocaleAppComponent.CurrentCulture);
		}

		/// <summary>
		/// Works like the description lookup, except that a missing translation yields an empty
		/// string instead of the rule name.
		/// </summary>
		public string GetRuleSolutionText(RuleConstraintViolation violation, CultureInfo cultureInfo)
		{
			ArgumentNullException.ThrowIfNull(violation, nameof(violation));

			if (violation.Rule is IRuleWrapper wrapper)
			{
				return wrapper.Suggestion;
			}

			var ruleName = GetRuleName(violation.RuleName);
			var completeRuleName = TryAddPreAndSuffix(ruleName, RuleExtensions.Suffix.Solution);
			var locText = ProductService.GetIdText(completeRuleName, cultureInfo);
			if (locText == completeRuleName)
			{
				return string.Empty;
			}

			return FormatRuleText(violation, locText);
		}

		/// <summary>
		/// The type tests run in order, so an object matching several types takes the first branch.
		/// Null gives an empty string, and an unmatched object gives ToString.
		/// </summary>
		public string GetText(object obj)
		{
			if (obj == null)
			{
				return string.Empty;
			}

			if (obj is Slot slot)
			{
				return slot.Name;
			}

			if (obj is Article article)
			{
				return ProductService.GetIdText(article.Mlfb, LocaleAppComponent.CurrentCulture);
			}

			if (obj is IModule module)
			{
				return ProductService.GetIdText(module.Mlfb, LocaleAppComponent.CurrentCulture);
			}

			if (obj is Device device)
			{
				// A device named "M1" reads as "M1 (" followed by its localized product type and
				// ")".
				string result = $"{device.Name} ({ProductService.GetIdText(device.ProductType, LocaleAppComponent.CurrentCulture)})";
				return result;
			}

			if (obj is DateTime)
			{
				return ((DateTime)obj).ToString("d", LocaleAppComponent.CurrentCulture);
			}

			if (obj is ValueWithUnit v)
			{
				return v.ConvertToNiceUnit().AsDisplayValue(LocaleAppComponent.CurrentCulture);
			}

			if (obj is TextId textId)
			{
				return GetText(textId);
			}

			if (obj is TextIdCollection collection)
			{
				// Each TextId is resolved on its own, and the results are placed on separate
				// lines.
				var texts = collection.TextIds.Select(GetText);
				return string.Join(Environment.NewLine, texts);
			}

			return obj.ToString();
		}

		/// <summary>
		/// Only violations whose object is a graph element can count as acknowledged. A null
		/// violation gives false.
		/// </summary>
		public bool IsAcknowledged(RuleConstraintViolation violation)
		{
			return violation?.Object is GraphElement businessObject && IsAcknowledged(businessObject, SolutionGraph, violation.RuleName);
		}

		/// <summary>
		/// Stored on the solution root, so every later violation of this rule whose object is a
		/// graph element counts as acknowledged.
		/// </summary>
		public void Acknowledge(RuleConstraintViolation violation)
		{
			var solution = SolutionGraph.GetSolution();
			HideViolationForBusinessObject(violation, solution);
		}

		public void Acknowledge(RuleConstraintViolation violation, Identifiable identifiable)
		{
			HideViolationForBusinessObject(violation, identifiable);
		}

		public void Acknowledge(RuleConstraintViolation violation, IdentifiableAssociation identifiableAssociation)
		{
			HideViolationForBusinessObject(violation, identifiableAssociation);
		}

		/// <summary>
		/// Builds a fresh command and asks CanExecute, which tells whether a correction exists
		/// without applying it.
		/// </summary>
		public bool HasAutoCorrection(RuleConstraintViolation violation)
		{
			var cmd = new CorrectRuleConstraintViolationCommand
			{
				Violation = violation
			};

			return cmd.CanExecute(null);
		}

		public void ApplyAutoCorrection(RuleConstraintViolation violation)
		{
			var cmd = new CorrectRuleConstraintViolationCommand
			{
				Violation = violation
			};

			if (cmd.CanExecute(null))
			{
				cmd.Execute(null);
			}
		}

		public void RevertTransaction()
		{
			var cmd = new UndoWithRedoClearCommand();
			cmd.Execute(null);
		}

		/// <summary>
		/// A non-deletable rule, or a command that refuses to execute, leaves the violation
		/// untouched.
		/// </summary>
		public void Delete(RuleConstraintViolation violation)
		{
			if (violation.Rule is not IDeletableRule deletableRule)
			{
				return;
			}

			var cmd = new DeleteRuleConstraintViolationCommand(deletableRule);

			if (cmd.CanExecute(null))
			{
				cmd.Execute(null);
			}
		}
	}
}
