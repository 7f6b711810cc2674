/*
 * Turns calculation results and pending notices for devices, projects and program modules into
 * rule conformities and constraint violations, then hands them to the status extractor for later
 * merging. A result of type Ok becomes a conformity whose rule has an empty state, and any other
 * type becomes a violation through CreateViolation. When a module is known, a ModuleIdentifiable
 * with its id is attached as the involved object, so the extractor keeps separate entries per
 * module for the same object. Objects are looked up by id in the solution graph and modules in the
 * plugin repository.
 */
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Plugin;
using Cyravex.Rule;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
	public abstract class StatusProcessor : IStatusProcessor
	{
		private readonly IStatusExtractor _statusExtractor;
		private readonly IPluginRepository _pluginRepository;
		private readonly ISolutionGraph _graph;

		public StatusProcessor(IStatusExtractor statusExtractor, IPluginRepository pluginRepository, ISolutionGraph graph)
		{
			_pluginRepository = pluginRepository;
			_graph = graph;
			_statusExtractor = statusExtractor;
		}

		/// <summary>
		/// Without a calculation id, the fixed PendingGuid text is passed as the first argument, so
		/// all such pending rules share that value.
		/// </summary>
		private static RuleWrapper GetPendingRule(string? calculationId = null)
		{
			return new RuleWrapper(calculationId ?? PendingGuid.ToString(), "Pending", null);
		}

		private static readonly Guid PendingGuid = new Guid("633A0355-F48D-4F69-BA85-1F0F1F377D2B");

		public virtual void SendCalculationResultInternal(object obj, ProgramModule? module, string? calculationId, CalculationResult result)
		{
			var violation = CreateViolation(obj, module, result.ResultType, calculationId, result);

			if (violation == null)
			{
				var rule = new RuleWrapper(calculationId, string.Empty, result);
				var conformity = new RuleConformity
				{
					Object = obj,
					Rule = rule
				};

				if (module != null)
				{
					conformity.InvolvedObjects = new object[] { new ModuleIdentifiable(module.ModuleId) };
				}

				_statusExtractor.UpdateRuleConstraintViolations([], conformity.Yield());
			}
			else
			{
				_statusExtractor.UpdateRuleConstraintViolations(violation.Yield(), []);
			}
		}

		public virtual void SendCalculationResultsInternal(IEnumerable<StatusCalculationResultUpdate> updates)
		{
			var violations = new List<RuleConstraintViolation>();
			var conformities = new List<RuleConformity>();

			// Updates whose ObjectId resolves to neither a Device nor a Project are skipped. All
			// others reach the extractor in one call, so they form a single StatusUpdate with one
			// counter.
			foreach (var update in updates)
			{
				var obj = GetDeviceOrGroup(update.ObjectId);

				if (obj != null)
				{
					var violation = CreateViolation(obj, update.Module, update.Result.ResultType, update.CalculationId.ToString(), update.Result);
					if (violation == null)
					{
						var rule = new RuleWrapper(update.CalculationId.ToString(), string.Empty, update.Result);
						var conformity = new RuleConformity
						{
							Object = obj,
							Rule = rule
						};

						if (update.Module != null)
						{
							conformity.InvolvedObjects = new object[] { new ModuleIdentifiable(update.Module.ModuleId) };
						}

						conformities.Add(conformity);
					}
					else
					{
						violations.Add(violation);
					}
				}
			}

			_statusExtractor.UpdateRuleConstraintViolations(violations, conformities);
		}

		/// <summary>
		/// Sends up to two pending conformities. The first is for the device or project with that
		/// id. The second has the module as its object and is sent when the same id also names a
		/// program module. moduleId only adds an involved object to the first.
		/// </summary>
		public virtual void SendPendingConformity(string objectId, string moduleId)
		{
			var obj = GetDeviceOrGroup(objectId);
			var module = GetModule(moduleId);

			if (obj != null)
			{
				var rule = GetPendingRule();
				var conformity = new RuleConformity
				{
					Object = obj,
					Rule = rule
				};

				if (module != null)
				{
					conformity.InvolvedObjects = new object[] { new ModuleIdentifiable(module.ModuleId) };
				}

				_statusExtractor.UpdateRuleConstraintViolations([], conformity.Yield());
			}

			module = GetModule(objectId);
			if (module != null)
			{
				var rule = GetPendingRule();
				var conformity = new RuleConformity
				{
					Object = new ModuleIdentifiable(module.ModuleId),
					Rule = rule
				};

				_statusExtractor.UpdateRuleConstraintViolations([], conformity.Yield());
			}
		}

		/// <summary>
		/// Unlike SendPendingConformity, this returns after the device or project case, so the
		/// module lookup by objectId runs only when no such object exists. In that case the
		/// violation's object is the ProgramModule itself rather than a ModuleIdentifiable.
		/// </summary>
		public virtual void SendPendingViolation(string objectId, string moduleId, string calculationId)
		{
			var obj = GetDeviceOrGroup(objectId);
			var module = GetModule(moduleId);

			if (obj != null)
			{
				var rule = GetPendingRule(calculationId);
				var violation = new RuleConstraintViolation(obj, rule);
				if (module != null)
				{
					violation.InvolvedObjects = new object[]
					{
						new ModuleIdentifiable(moduleId)
					};
				}

				_statusExtractor.UpdateRuleConstraintViolations(violation.Yield(), []);
				return;
			}
			
			module = GetModule(objectId);
			if (module != null)
			{
				var violation = new RuleConstraintViolation(module, GetPendingRule(calculationId));
				_statusExtractor.UpdateRuleConstraintViolations(violation.Yield(), []);
			}
		}

		private Identifiable? GetDeviceOrGroup(string? objectId)
		{
			if (objectId == null)
			{
				return null;
			}

			// Devices are tried before projects; a null id yields null without querying the graph.
			Identifiable? dev = _graph.GetIdentifiable<Device>(objectId);

			if (dev == null)
			{
				dev = _graph.GetIdentifiable<Project>(objectId);
			}

			return dev;
		}

		private static RuleConstraintViolation? CreateViolation(object obj, ProgramModule? module, CalculationResultType resultType, string? calculationId, CalculationResult result)
		{
			if (resultType == CalculationResultType.Ok)
			{
				return null;
			}

			var state = ResultToState(resultType);
			RuleWrapper rule;
			// CanBeHidden is checked first, so a result that allows both hiding and deleting gets
			// the acknowledgeable wrapper.
			if (result.CanBeHidden)
			{
				rule = new AcknowledgeableRuleWrapper(calculationId, state, result);
			}
			else if (result.CanBeDeleted)
			{
				rule = new DeletableRuleWrapper(calculationId, state, result);
			}
			else
			{
				rule = new RuleWrapper(calculationId, state, result);
			}

			var violation = new RuleConstraintViolation(obj, rule);

			if (module != null)
			{
				violation.InvolvedObjects = new object[] { new ModuleIdentifiable(module.ModuleId) };
			}

			return violation;
		}

		private static string? ResultToState(CalculationResultType result)
		{
			// Ok maps to null but is filtered out earlier by CreateViolation; any value not listed
			// becomes CalculationError.
			return result switch
			{
				CalculationResultType.Ok => null,
				CalculationResultType.Info => "Info",
				CalculationResultType.Warning => "Warning",
				CalculationResultType.UnobtrusiveError => "UnobtrusiveError",
				CalculationResultType.Inconclusive => "Inconclusive",
				CalculationResultType.Unknown => "Unknown",
				_                              => "CalculationError"
			};
		}

		private ProgramModule? GetModule(string? id)
		{
			return _pluginRepository.GetProgramModule(id);
		}
	}
}
