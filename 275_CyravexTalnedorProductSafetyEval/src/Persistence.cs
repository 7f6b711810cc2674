/*
 * Stores and reads safety evaluation data as JSON strings in properties of the plugin graph: the
 * whole Root model goes on the project or solution, a UseCase goes on an article, and articles
 * also hold per-subsystem dictionaries of SafetyValues keyed by use case identifier. Detection,
 * Evaluation and Reaction each have their own article property, chosen by GetSafetyValuesKey, and
 * reads and writes of these dictionaries go through GetUseCaseDictionary and SaveDictionary.
 * Values can also sit on a Group's SafetyValuesForJsonSerialization, which the group-aware lookups
 * check before the article. The nested visitors prune the Root model after loading or when an
 * article's configuration changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;
using Newtonsoft.Json;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business
{
	public class Persistence : IPersistence
	{
		/// <summary>
		/// Project or solution property holding the serialized Root.
		/// </summary>
		public const string DataKey = "SafetyEvaluationSettings";
		public const string UseCaseKey = "SafetyEvaluation.UseCase";
		/// <summary>
		/// Single-entry format read only by the private device overload, as the last fallback when
		/// an article's subsystem dictionary gives no usable entry.
		/// </summary>
		[Obsolete]
		public const string SafetyValuesKey = "SafetyEvaluation.SafetyValues";
		public const string SafetyValuesDetectionKey = "SafetyEvaluation.SafetyValues.Detection";
		public const string SafetyValuesEvaluationKey = "SafetyEvaluation.SafetyValues.Evaluation";
		public const string SafetyValuesReactionKey = "SafetyEvaluation.SafetyValues.Reaction";

		/// <summary>
		/// Deserializes the subsystem's property into a map from use case identifier to values. A
		/// missing property or the JSON text null gives a new empty dictionary, so callers can
		/// change and save the result. SubsystemType.None throws through GetSafetyValuesKey.
		/// </summary>
		public Dictionary<string, SafetyValues> GetUseCaseDictionary(IReadOnlyArticle article,
			SubsystemType subsystemType)
		{
			string safetyValuesKey = GetSafetyValuesKey(subsystemType);
			string safetyValuesDictionaryText = article.GetProperty(safetyValuesKey);

			if (safetyValuesDictionaryText != null)
			{
				Dictionary<string, SafetyValues>? useCases =
					JsonConvert.DeserializeObject<Dictionary<string, SafetyValues>>(safetyValuesDictionaryText);

				if (useCases != null)
					return useCases;
			}

			return new Dictionary<string, SafetyValues>();
		}

		/// <summary>
		/// When the stored JSON equals current serialized again, current is returned as is and
		/// context setup and pruning are skipped, so an unchanged project keeps its object.
		/// Otherwise a fresh Root is built from the stored text, or a new one with a new Id when
		/// nothing is stored.
		/// </summary>
		public Root? LoadRoot(IReadOnlyGraph graph, ISafetyValuesService safetyValuesService, Root? current = null)
		{
			string? safetyEvaluationSettings = graph.GetProject().GetProperty(DataKey);

			if (current != null && safetyEvaluationSettings == JsonConvert.SerializeObject(current))
				return current;

			Root? root;
			if (!string.IsNullOrEmpty(safetyEvaluationSettings))
			{
				root = JsonConvert.DeserializeObject<Root>(safetyEvaluationSettings);
			}
			else
			{
				root = new Root();
				root.Id = Guid.NewGuid();
			}

			// Null-conditional because deserializing the text null gives a null Root, which is
			// then returned.
			root?.SetContext(safetyValuesService);
			// Drops use cases without a PartNumber before callers see the model.
			root?.Accept(new RemoveInvalidUseCasesVisitor());

			return root;
		}

		private static SafetyValues? LoadSafetyValues(IReadOnlyDevice? device)
		{
			if (device == null)
				return null;

			string? safetyValuesString = device.GetProperty(SafetyValuesKey);
			if (!string.IsNullOrEmpty(safetyValuesString))
			{
				return JsonConvert.DeserializeObject<SafetyValues>(safetyValuesString);
			}

			return null;
		}

		/// <summary>
		/// Lookup order: the group's own values when the article is not a safety article, then the
		/// entry for the group's use case identifier (empty string without a use case), then the
		/// only entry if there is exactly one, then the legacy device property. For example, keys A
		/// and B with use case C fall through to the device.
		/// </summary>
		public SafetyValues? LoadSafetyValues(IReadOnlyArticle? article, Group group)
		{
			if (article == null)
				return null;

			if (!(OtherDeviceAdapter.IsSafetyArticle(article)) && group.SafetyValuesForJsonSerialization != null)
				return group.SafetyValuesForJsonSerialization;

			SubsystemType subsystemType = group.SubsystemType;
			string identifier = group.UseCase?.Identifier ?? string.Empty;
			var useCasesInArticle = GetUseCaseDictionary(article, subsystemType);

			if (useCasesInArticle.TryGetValue(identifier, out var values))
				return values;

			if (useCasesInArticle.Count == 1)
				return useCasesInArticle.Values.Single();

			return LoadSafetyValues(article.GetDevice());
		}

		/// <summary>
		/// Flattens the entries of all three subsystem dictionaries; a null article yields nothing.
		/// </summary>
		public IEnumerable<SafetyValues> LoadSafetyValues(IReadOnlyArticle? article)
		{
			var detectionValues = LoadSafetyValues(article, SubsystemType.Detection);
			var evaluationValues = LoadSafetyValues(article, SubsystemType.Evaluation);
			var reactionValues = LoadSafetyValues(article, SubsystemType.Reaction);

			return detectionValues.Concat(evaluationValues).Concat(reactionValues);
		}

		public IEnumerable<SafetyValues> LoadSafetyValues(IReadOnlyArticle? article, SubsystemType subsystemType)
		{
			if (article != null)
			{
				var useCaseDictionary = GetUseCaseDictionary(article, subsystemType);

				return useCaseDictionary.Values;
			}

			return [];
		}

		public Dictionary<string, SafetyValues> LoadSafetyValuesDictionary(IReadOnlyArticle? article,
			SubsystemType subsystemType)
		{
			if (article != null)
			{
				return GetUseCaseDictionary(article, subsystemType);
			}

			return new Dictionary<string, SafetyValues>();
		}

		/// <summary>
		/// Group values win here only when their Subsystem equals the one asked for, and there is
		/// no legacy device fallback.
		/// </summary>
		public SafetyValues? LoadSafetyValues(IReadOnlyArticle? article, Group group, SubsystemType subsystemType,
			UseCase? useCase)
		{
			if (article == null)
				return null;

			if (group?.SafetyValuesForJsonSerialization != null
				&& group.SafetyValuesForJsonSerialization.Subsystem == subsystemType)
			{
				return group.SafetyValuesForJsonSerialization;
			}

			Dictionary<string, SafetyValues> useCases;
			switch (subsystemType)
			{
				case SubsystemType.None:
					return null;
				case SubsystemType.Detection:
				case SubsystemType.Evaluation:
				case SubsystemType.Reaction:
					useCases = GetUseCaseDictionary(article, subsystemType);
					break;

				default:
					throw new ArgumentOutOfRangeException(nameof(subsystemType), subsystemType, null);
			}

			// Without a use case, an empty dictionary gives null and more than one entry makes
			// SingleOrDefault throw InvalidOperationException.
			if (useCase == null)
				return useCases.Values.SingleOrDefault();

			if (!useCases.TryGetValue(useCase.Identifier, out SafetyValues? values))
				return null;

			return values;
		}

		public UseCase LoadUseCase(IReadOnlyArticle? article)
		{
			if (article == null)
				return new UseCase();

			string? useCase = article.GetProperty(UseCaseKey);

			if (!string.IsNullOrEmpty(useCase))
			{
				return JsonConvert.DeserializeObject<UseCase>(useCase);
			}

			return new UseCase();
		}

		/// <summary>
		/// Overwrites the project's settings with the full model in the same serialization LoadRoot
		/// compares against.
		/// </summary>
		public void Save(IGraph graph, Root root)
		{
			var projectGroup = graph.GetProject();
			var safetyEvaluationSettings = JsonConvert.SerializeObject(root);

			projectGroup.SetProperty(DataKey, safetyEvaluationSettings);
		}

		public void Save(ISolutionGraph graph, Root root)
		{
			var solution = graph.GetSolution();
			var safetyEvaluationSettings = JsonConvert.SerializeObject(root);

			solution.SetProperty(DataKey, safetyEvaluationSettings, true);
		}

		/// <summary>
		/// Read-modify-write of the dictionary for values.Subsystem: other use cases are kept, an
		/// entry with the same identifier is replaced, and a null use case is stored under the
		/// empty string.
		/// </summary>
		public void Save(IArticle article, UseCase useCase, SafetyValues safetyValues)
		{
			var useCasesInArticle = GetUseCaseDictionary(article, safetyValues.Subsystem);
			useCasesInArticle[useCase?.Identifier ?? ""] = safetyValues;

			SaveDictionary(article, useCasesInArticle, safetyValues.Subsystem);
		}

		public void Save(IArticle article, UseCase useCase)
		{
			var useCaseSerialized = JsonConvert.SerializeObject(useCase);

			article.SetProperty(UseCaseKey, useCaseSerialized);
		}

		private static void SaveDictionary(IArticle article, Dictionary<string, SafetyValues> dictionary,
			SubsystemType subsystem)
		{
			var safetyValuesSerialized = JsonConvert.SerializeObject(dictionary);
			string key = GetSafetyValuesKey(subsystem);

			article.SetProperty(key, safetyValuesSerialized);
		}

		/// <summary>
		/// Maps each real subsystem to its property key; None or any other value throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private static string GetSafetyValuesKey(SubsystemType subsystemType)
		{
			switch (subsystemType)
			{
				case SubsystemType.Evaluation:
					return SafetyValuesEvaluationKey;
				case SubsystemType.Detection:
					return SafetyValuesDetectionKey;
				case SubsystemType.Reaction:
					return SafetyValuesReactionKey;

				default:
					throw new ArgumentOutOfRangeException(nameof(subsystemType), subsystemType, null);
			}
		}

		/// <summary>
		/// Runs in its own plugin command. Nothing is written when the group's identifier is
		/// absent, and when the last entry goes the property is removed instead of being saved as
		/// an empty object.
		/// </summary>
		public void RemoveSafetyValues(Group group)
		{
			new PluginDelegateCommand((graph, _) =>
			{
				var article = graph.GetArticle(group.ArticleId);
				var useCasesInArticle = GetUseCaseDictionary(article, group.SubsystemType);

				if (!useCasesInArticle.Remove(group.UseCase?.Identifier ?? string.Empty))
					return;

				if (useCasesInArticle.Any())
				{
					SaveDictionary(article, useCasesInArticle, group.SubsystemType);
				}
				else
				{
					article.RemoveProperty(GetSafetyValuesKey(group.SubsystemType));
				}
			}).Execute(null);
		}

		/// <summary>
		/// Runs the graph overload below inside a new plugin command.
		/// </summary>
		public void ReplaceSafetyValues(IReadOnlyDevice device, IReadOnlyArticle? article, UseCase useCase,
			SafetyValues values, Root root, Group group)
		{
			new PluginDelegateCommand((graph, _) =>
			{
				ReplaceSafetyValues(device, article, useCase, values, graph, root, group);
			}).Execute(null);
		}

		/// <summary>
		/// The target article is resolved first: an other device is turned into a safety device by
		/// order number, otherwise the given article or the device's first safety article is used;
		/// with no article nothing happens.
		/// </summary>
		public void ReplaceSafetyValues(IReadOnlyDevice device, IReadOnlyArticle? article, UseCase useCase,
			SafetyValues values, IGraph graph, Root root, Group group = null)
		{
			var writableDevice = graph.GetWriter(device);
			if (OtherDeviceAdapter.IsOtherDevice(writableDevice))
				article = OtherDeviceAdapter.MakeSafetyDevice(writableDevice, values.OrderNumber);

			if (article == null)
				article = OtherDeviceAdapter.GetSafetyArticles(writableDevice).FirstOrDefault();

			if (article == null)
				return;

			// A conflicting change removes every group bound to this article from the model and
			// saves the model before the new values are written.
			if (InvalidConfigurationChanges(article, group, useCase, values))
			{
				root.Accept(new RemoveGroupsOfArticleVisitor(article.Id));
				Save(graph, root);
			}

			// Checked on the passed-in device; all three subsystem properties are cleared first,
			// so the article ends up holding only the new entry.
			if (OtherDeviceAdapter.IsOtherDevice(device))
			{
				var writableArticle = graph.GetWriter(article);

				writableArticle.RemoveProperty(GetSafetyValuesKey(SubsystemType.Detection));
				writableArticle.RemoveProperty(GetSafetyValuesKey(SubsystemType.Evaluation));
				writableArticle.RemoveProperty(GetSafetyValuesKey(SubsystemType.Reaction));

				Save(writableArticle, useCase, values);
			}
			else if (group != null)
			{
				// Here the values are kept on the group rather than on the article.
				group.SafetyValuesForJsonSerialization = values;
			}
		}

		/// <summary>
		/// True when values are saved for more than one subsystem, or when the first saved value
		/// differs in Norm or Subsystem; false when nothing is saved. For example, saved Detection
		/// values and new Detection values with the same norm give false, while new Reaction values
		/// give true.
		/// </summary>
		internal bool InvalidConfigurationChanges(IReadOnlyArticle article, Group group, UseCase useCase,
			SafetyValues values)
		{
			var savedValues = new List<SafetyValues?>(3)
			{
				LoadSafetyValues(article, group, SubsystemType.Detection, useCase),
				LoadSafetyValues(article, group, SubsystemType.Evaluation, useCase),
				LoadSafetyValues(article, group, SubsystemType.Reaction, useCase)
			};

			var savedValue = savedValues.FirstOrDefault(sv => sv != null);
			if (savedValue == null)
				return false;

			bool savedSafetyValuesDontMatch = savedValues.Count(sv => sv != null) > 1;
			bool differentNorm = savedValue?.Norm != values.Norm;
			bool differentSubsystem = savedValue?.Subsystem != values.Subsystem;

			return savedSafetyValuesDontMatch | differentNorm | differentSubsystem;
		}

		/// <summary>
		/// Tests only for the key, so a property with an empty value still counts.
		/// </summary>
		public bool HasSafetyEvaluationSettings(IReadOnlyGraph graph)
		{
			return graph.GetProject().GetAllProperties().Any(x => x.Key == DataKey);
		}

		/// <summary>
		/// Clears any use case lacking a PartNumber; for a two-channel group it visits the non-null
		/// groups of both channels.
		/// </summary>
		private sealed class RemoveInvalidUseCasesVisitor : ModelBaseVisitor
		{
			public override void Visit(TwoChannelGroup twoChannelGroup)
			{
				foreach (Group group in twoChannelGroup.TopChannel.Groups.Concat(twoChannelGroup.BottomChannel.Groups)
					         .Where(g => g != null))
				{
					Visit(group);
				}
			}

			public override void Visit(Group group)
			{
				if (group.UseCase != null && group.UseCase.PartNumber == null)
					group.UseCase = null;
			}
		}

		/// <summary>
		/// Removes every group whose ArticleId matches, both from two-channel groups and from a
		/// function's per-subsystem group lists.
		/// </summary>
		internal sealed class RemoveGroupsOfArticleVisitor : ModelBaseVisitor
		{
			private readonly string _articleId;

			public RemoveGroupsOfArticleVisitor(string articleId)
			{
				_articleId = articleId;
			}

			public override void Visit(TwoChannelGroup twoChannelGroup)
			{
				foreach (Group group in twoChannelGroup.TopChannel.Groups.Concat(twoChannelGroup.BottomChannel.Groups))
				{
					// The top channel is checked first and continue skips the bottom check, so a
					// group listed in both channels is removed only from the top.
					if (twoChannelGroup.TopChannel.Groups.Contains(group) && group?.ArticleId == _articleId)
					{
						SetSelectedGroupToNullInChannel(twoChannelGroup, x => x.TopChannel, group);
						continue;
					}

					if (twoChannelGroup.BottomChannel.Groups.Contains(group) && group?.ArticleId == _articleId)
					{
						SetSelectedGroupToNullInChannel(twoChannelGroup, x => x.BottomChannel, group!);
					}
				}
			}

			private void SetSelectedGroupToNullInChannel(TwoChannelGroup twoChannelGroup,
				Func<TwoChannelGroup, Channel> selectChannelFunc, Group group)
			{
				selectChannelFunc(twoChannelGroup).RemoveFromGroups(group, true);
			}

			public override void Visit(Function function)
			{
				foreach (Group group in function.AllGroups.OfType<Group>())
				{
					if (group.ArticleId == _articleId)
					{
						RemoveGroupFromFunction(function, group);
					}
				}
			}

			/// <summary>
			/// Picks the list by subsystem type; a group of any other type stays in the function.
			/// </summary>
			private void RemoveGroupFromFunction(Function function, GroupBase group)
			{
				if (group.SubsystemType == SubsystemType.Evaluation)
				{
					function.EvaluationGroups.Remove(group);
				}
				else if (group.SubsystemType == SubsystemType.Detection)
				{
					function.DetectionGroups.Remove(group);
				}
				else if (group.SubsystemType == SubsystemType.Reaction)
				{
					function.ReactionGroups.Remove(group);
				}
			}
		}
	}
}
