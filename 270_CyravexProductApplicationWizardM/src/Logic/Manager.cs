/*
 * Keeps a configurator wizard's state as facts in three stacked libraries and derives what the
 * wizard shows by forward chaining rules over them. A fixed library built from RuleData sits under
 * a user library that holds the choices made through the setters. A calculated library on top
 * receives what the processor derives. Each setter replaces the user fact it owns and reruns the
 * processor, while each getter only reads the calculated library, so reads reflect the last
 * completed Process call. Serialize stores the user facts and controller ids; Deserialize screens
 * every embedded type name, rebuilds the libraries and reprocesses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cyravex.ApplicationWizard.Data.EquipmentIdentifier;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.InferenceEngine;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Creation.Rules;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Facts;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic.Rules;
using Cyravex.Product.ApplicationWizard.Modules.Configurator.Models;
using Newtonsoft.Json;

namespace Cyravex.Product.ApplicationWizard.Modules.Configurator.Logic
{
	internal class Manager
	{
		/// <summary>
		/// TypeNameHandling.All writes a $type entry for objects, so the list of base Fact values
		/// comes back as the concrete fact classes. The same settings must be used in both
		/// directions, and EnsureKnownTypes limits which names Deserialize accepts.
		/// </summary>
		private static readonly JsonSerializerSettings Settings = new()
		{
			TypeNameHandling = TypeNameHandling.All
		};
		private readonly IApplicationWizardData _applicationWizardData;
		/// <summary>
		/// Process clears this layer and the processor fills it; every getter reads from here.
		/// Reload replaces it together with the three fields below, so all of them belong to the
		/// same RuleData.
		/// </summary>
		private PartitionedLibrary _calculatedLibrary = null!;
		private Processor<RuleData> _processor = null!;
		private RuleData _ruleData = null!;
		/// <summary>
		/// Holds only what the setters or Deserialize put in; its OwnContent is what Serialize
		/// writes.
		/// </summary>
		private PartitionedLibrary _userLibrary = null!;

		/// <summary>
		/// Reload must come before Process because it creates the libraries and processor that
		/// Process uses. Running Process here gives the getters derived facts right after
		/// construction.
		/// </summary>
		public Manager(IApplicationWizardData applicationWizardData)
		{
			_applicationWizardData = applicationWizardData;
			var ruleData = new RuleData(applicationWizardData);
			Reload(ruleData);
			Process();
		}

		/// <summary>
		/// Reload appends these rules after those from Rules(). Each call starts a new iterator, so
		/// every Reload gets fresh rule instances.
		/// </summary>
		private static IEnumerable<Rule<RuleData>> CreationRules()
		{
			yield return new CreateControllerRule();
			yield return new CreateCpuRule();
			yield return new CreateMemoryCardRule();
			yield return new CreatePowerSupplyRule();
		}

		/// <summary>
		/// A null state resets: Reload with the current RuleData builds a new, empty user library,
		/// dropping all user choices while keeping the current controller ids.
		/// </summary>
		public void Deserialize(string? data)
		{
			if (data is null)
			{
				Reload(_ruleData);
			}
			else
			{
				// The type scan runs before DeserializeObject, so an unaccepted $type throws
				// before the serializer resolves or creates that type, and the manager's state is
				// left unchanged.
				EnsureKnownTypes(data);
				var serializationContent = JsonConvert.DeserializeObject<SerializationContent>(data, Settings)!;

				// Reload replaces _userLibrary, so it has to run before the stored facts are
				// added; adding them first would put them into the library that is about to be
				// discarded.
				var ruleData = new RuleData(_applicationWizardData);
				ruleData.ControllerIds = serializationContent.ControllerIds.ToList();
				Reload(ruleData);

				_userLibrary.Clear();
				foreach (var fact in serializationContent.Facts)
				{
					_userLibrary.Add(fact);
				}
			}
			Process();
		}

		/// <summary>
		/// Walks every token of the raw JSON and, for each $type property, reads the next token as
		/// the type name. A name that is not a string, cannot be resolved, or fails IsKnownType
		/// throws JsonSerializationException.
		/// </summary>
		private static void EnsureKnownTypes(string data)
		{
			using var reader = new JsonTextReader(new StringReader(data));
			while (reader.Read())
			{
				if (reader.TokenType != JsonToken.PropertyName || (reader.Value as string) != "$type")
				{
					continue;
				}

				reader.Read();
				var typeName = reader.Value as string;
				// GetType with throwOnError false returns null for names it cannot resolve, which
				// leads to the same rejection as a missing name.
				var type = typeName is null ? null : Type.GetType(typeName, false);
				if (type is null || !IsKnownType(type))
				{
					throw new JsonSerializationException($"Type '{typeName}' is not supported in configurator state.");
				}
			}
		}

		/// <summary>
		/// Decides recursively: an array is accepted when its element type is, and a constructed
		/// generic when both its definition and every argument are. For example, List&lt;Fact&gt;
		/// passes because List&lt;&gt; is in System.Collections.Generic and Fact comes from Fact's
		/// assembly, and int? passes as Nullable&lt;&gt; with the primitive int. Other types pass
		/// only if they are one of the listed simple types or come from the three named assemblies.
		/// </summary>
		private static bool IsKnownType(Type type)
		{
			if (type.IsArray)
			{
				return IsKnownType(type.GetElementType()!);
			}

			if (type.IsConstructedGenericType)
			{
				return IsKnownType(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsKnownType);
			}

			return type.IsPrimitive ||
				type.IsEnum ||
				type == typeof(string) ||
				type == typeof(Guid) ||
				type == typeof(decimal) ||
				type == typeof(DateTime) ||
				type == typeof(DateTimeOffset) ||
				type == typeof(TimeSpan) ||
				type == typeof(Nullable<>) ||
				type.Namespace == "System.Collections.Generic" ||
				type.Assembly == typeof(Manager).Assembly ||
				type.Assembly == typeof(Fact).Assembly ||
				type.Assembly == typeof(EquipmentTag).Assembly;
		}

		/// <summary>
		/// Falls back to the single DefaultLocationTagFact when no selection exists for this
		/// controller. SingleOrDefault throws if two selections match the id, and Single throws
		/// unless exactly one default exists. The three tag getters below follow the same pattern.
		/// </summary>
		public string GetAssignedControllerLocationTag(Guid controllerId)
		{
			return _calculatedLibrary.Facts<SelectedControllerLocationTagFact>()
					.SingleOrDefault(f => f.ControllerId == controllerId)
					?.TagGuid ??
					_calculatedLibrary.Facts<DefaultLocationTagFact>().Single().TagGuid;
		}

		public string GetAssignedControllerUnitTag(Guid controllerId)
		{
			return _calculatedLibrary.Facts<SelectedControllerUnitTagFact>()
					.SingleOrDefault(f => f.ControllerId == controllerId)
					?.TagGuid ??
					_calculatedLibrary.Facts<DefaultUnitTagFact>().Single().TagGuid;
		}

		public string GetAssignedPowerSupplyLocationTag(Guid controllerId)
		{
			return _calculatedLibrary.Facts<SelectedPowerSupplyLocationTagFact>()
					.SingleOrDefault(f => f.ControllerId == controllerId)
					?.TagGuid ??
					_calculatedLibrary.Facts<DefaultLocationTagFact>().Single().TagGuid;
		}

		public string GetAssignedPowerSupplyUnitTag(Guid controllerId)
		{
			return _calculatedLibrary.Facts<SelectedPowerSupplyUnitTagFact>()
					.SingleOrDefault(f => f.ControllerId == controllerId)
					?.TagGuid ??
					_calculatedLibrary.Facts<DefaultUnitTagFact>().Single().TagGuid;
		}

		/// <summary>
		/// Filtering, ordering by Sorting and projection are deferred until the caller enumerates
		/// the result.
		/// </summary>
		public IEnumerable<string> GetAvailableCpus(Guid controllerId)
		{
			return _calculatedLibrary.Facts<AvailableCpuMlfbFact>()
					.Where(f => f.ControllerId == controllerId)
					.OrderBy(f => f.Sorting)
					.Select(f => f.Mlfb);
		}

		public IEnumerable<ControllerType> GetAvailableControllerTypes()
		{
			return _calculatedLibrary.Facts<AvailableControllerTypeFact>()
					.Select(f => f.ControllerType);
		}

		public IEnumerable<string> GetAvailableMemoryCards(Guid controllerId)
		{
			return _calculatedLibrary.Facts<AvailableMemoryCardMlfbFact>()
					.Where(f => f.ControllerId == controllerId)
					.OrderBy(f => f.Sorting)
					.Select(f => f.Mlfb);
		}

		/// <summary>
		/// Sorted ascending by value; for example, facts holding 4, 1 and 2 come out as 1, 2, 4.
		/// </summary>
		public IEnumerable<int> GetConcurrencyFactors()
		{
			return _calculatedLibrary.Facts<AvailableConcurrencyFactorsFact>()
					.Select(f => f.Value)
					.OrderBy(v => v);
		}

		/// <summary>
		/// Single throws when the count fact is missing or duplicated.
		/// </summary>
		public int GetControllerCount()
		{
			return _calculatedLibrary.Facts<EffectiveControllerCountFact>().Single().Count;
		}

		public string GetControllerName(Guid controllerId)
		{
			return _calculatedLibrary.Facts<EffectiveControllerNameFact>()
					.Single(f => f.ControllerId == controllerId)
					.Name;
		}

		/// <summary>
		/// Ordered by each controller fact's Sorting value rather than by id.
		/// </summary>
		public IEnumerable<Guid> GetControllers()
		{
			return _calculatedLibrary.Facts<ControllerExistsFact>()
					.OrderBy(f => f.Sorting)
					.Select(f => f.Id);
		}

		public ControllerType GetControllerType(Guid controllerId)
		{
			return _calculatedLibrary.Facts<EffectiveControllerTypeFact>()
					.Single(f => f.ControllerId == controllerId)
					.ControllerType;
		}

		/// <summary>
		/// Null when the calculated library holds no selected CPU fact for this controller.
		/// </summary>
		public string? GetCpu(Guid controllerId)
		{
			return _calculatedLibrary.Facts<SelectedCpuMlfbFact>()
					.SingleOrDefault(f => f.ControllerId == controllerId)
					?.Mlfb;
		}

		/// <summary>
		/// A tag counts as selected unless an unselection fact carries its Guid, so a tag with no
		/// facts is selected by default.
		/// </summary>
		public bool GetIsTagSelected(EquipmentTag tag)
		{
			return _calculatedLibrary.Facts<TagUnselectedFact>()
					.All(f => f.Guid != tag.Guid);
		}

		public string? GetMemoryCard(Guid controllerId)
		{
			return _calculatedLibrary.Facts<SelectedMemoryCardMlfbFact>()
					.SingleOrDefault(f => f.ControllerId == controllerId)
					?.Mlfb;
		}

		/// <summary>
		/// If there is no effective fact for the controller, the result is false.
		/// </summary>
		public bool GetPowerSupplyAutoCreate(Guid controllerId)
		{
			return _calculatedLibrary.Facts<EffectivePowerSupplyAutoCreateFact>()
					.SingleOrDefault(f => f.ControllerId == controllerId)
					?.AutoCreate ??
				false;
		}

		public IEnumerable<PowerSupplyInputVoltageType> GetPowerSupplyInputVoltageTypes()
		{
			return _calculatedLibrary.Facts<AvailablePowerSupplyInputVoltageTypeFact>()
					.Select(f => f.InputVoltageType);
		}

		public string GetPowerSupplyName(Guid controllerId)
		{
			return _calculatedLibrary.Facts<EffectivePowerSupplyNameFact>()
					.Single(f => f.ControllerId == controllerId)
					.Name;
		}

		public IEnumerable<PowerSupplyProductLine> GetPowerSupplyProductLines(Guid controllerId)
		{
			return _calculatedLibrary.Facts<AvailablePowerSupplyProductLineFact>()
					.Where(f => f.ControllerId == controllerId)
					.Select(f => f.Value);
		}

		/// <summary>
		/// Falls back to the single DefaultConcurrencyFactorFact when no effective factor exists
		/// for the controller.
		/// </summary>
		public int GetSelectedConcurrencyFactor(Guid controllerId)
		{
			return _calculatedLibrary.Facts<EffectiveConcurrencyFactorFact>()
					.SingleOrDefault(f => f.ControllerId == controllerId)
					?.Value ??
				_calculatedLibrary.Facts<DefaultConcurrencyFactorFact>().Single().Value;
		}

		/// <summary>
		/// Single throws unless exactly one effective voltage fact exists for the controller;
		/// unlike the concurrency getter above, there is no default fallback.
		/// </summary>
		public PowerSupplyInputVoltageType GetSelectedPowerSupplyInputVoltageType(Guid controllerId)
		{
			return _calculatedLibrary.Facts<EffectivePowerSupplyInputVoltageTypeFact>()
					.Single(f => f.ControllerId == controllerId)
					.InputVoltageType;
		}

		public PowerSupplyProductLine GetSelectedPowerSupplyProductLine(Guid controllerId)
		{
			return _calculatedLibrary.Facts<EffectivePowerSupplyProductLineFact>()
					.Single(f => f.ControllerId == controllerId)
					.ProductLine;
		}

		/// <summary>
		/// Clearing first means each run starts from an empty calculated layer, so facts derived
		/// from earlier choices do not linger; ForwardChain then refills it.
		/// </summary>
		private void Process()
		{
			_calculatedLibrary.Clear();
			_processor.ForwardChain();
		}

		/// <summary>
		/// Builds the whole chain for one RuleData. The fixed library is initialised and wrapped by
		/// a new, empty user library, which is in turn wrapped by a new calculated library that the
		/// processor writes to. Nothing is derived until Process runs.
		/// </summary>
		private void Reload(RuleData ruleData)
		{
			_ruleData = ruleData;

			var fixedLibrary = new FixedLibrary(ruleData);
			fixedLibrary.Init();
			_userLibrary = new PartitionedLibrary(fixedLibrary);
			_calculatedLibrary = new PartitionedLibrary(_userLibrary);

			var rules = Rules();
			var creationRules = CreationRules();
			var allRules = rules.Concat(creationRules);
			_processor = new Processor<RuleData>(_calculatedLibrary, allRules, ruleData);
		}

		private static IEnumerable<Rule<RuleData>> Rules()
		{
			yield return new EffectiveControllerCountRule();
			yield return new ExistingControllersRule();
			yield return new EffectiveControllerNameRule();
			yield return new EffectiveControllerTypeRule();
			yield return new AvailableCpuMlfbsRule();
			yield return new AvailableMemoryCardMlfbsRule();
			yield return new EffectivePowerSupplyAutoCreateRule();
			yield return new EffectiveConcurrencyFactorRule();
			yield return new EffectivePowerSupplyNameRule();
			yield return new EffectivePowerSupplyVoltageTypeRule();
			yield return new AvailablePowerSupplyProductLinesRule();
			yield return new EffectivePowerSupplyProductLineRule();
		}

		/// <summary>
		/// Writes only the user layer's own facts, not fixed or derived ones; Deserialize
		/// recomputes the rest by reprocessing.
		/// </summary>
		public string Serialize()
		{
			return JsonConvert.SerializeObject(new SerializationContent
			{
				Facts = _userLibrary.OwnContent.ToList(),
				ControllerIds = _ruleData.ControllerIds.ToList()
			}, Settings);
		}

		/// <summary>
		/// Removing the previous count fact first keeps at most one count choice in the user
		/// library. Each setter below does the same per controller id before adding its new fact
		/// and reprocessing.
		/// </summary>
		public void SetControllerCount(int count)
		{
			_userLibrary.Remove<SelectedControllerCountFact>();
			var fact = FactPool.Get<SelectedControllerCountFact>();
			fact.Count = count;
			_userLibrary.Add(fact);
			Process();
		}

		public void SetControllerLocationTag(Guid controllerId, string tagGuid)
		{
			_userLibrary.Remove<SelectedControllerLocationTagFact>(f => f.ControllerId == controllerId);
			var fact = FactPool.Get<SelectedControllerLocationTagFact>();
			fact.ControllerId = controllerId;
			fact.TagGuid = tagGuid;
			_userLibrary.Add(fact);
			Process();
		}

		public void SetControllerName(Guid controllerId, string name)
		{
			_userLibrary.Remove<SelectedControllerNameFact>(f => f.ControllerId == controllerId);
			var fact = FactPool.Get<SelectedControllerNameFact>();
			fact.ControllerId = controllerId;
			fact.Name = name;
			_userLibrary.Add(fact);
			Process();
		}

		public void SetControllerType(Guid controllerId, ControllerType controllerType)
		{
			_userLibrary.Remove<SelectedControllerTypeFact>(f => f.ControllerId == controllerId);
			var fact = FactPool.Get<SelectedControllerTypeFact>();
			fact.ControllerId = controllerId;
			fact.ControllerType = controllerType;
			_userLibrary.Add(fact);
			Process();
		}

		public void SetControllerUnitTag(Guid controllerId, string tagGuid)
		{
			_userLibrary.Remove<SelectedControllerUnitTagFact>(f => f.ControllerId == controllerId);
			var fact = FactPool.Get<SelectedControllerUnitTagFact>();
			fact.ControllerId = controllerId;
			fact.TagGuid = tagGuid;
			_userLibrary.Add(fact);
			Process();
		}

		public void SetCpu(Guid controllerId, string mlfb)
		{
			_userLibrary.Remove<SelectedCpuMlfbFact>(f => f.ControllerId == controllerId);
			var fact = FactPool.Get<SelectedCpuMlfbFact>();
			fact.ControllerId = controllerId;
			fact.Mlfb = mlfb;
			_userLibrary.Add(fact);
			Process();
		}

		/// <summary>
		/// Stores only unselection: true just removes the fact for the tag, and false removes it
		/// and adds one, so repeated calls never create duplicates.
		/// </summary>
		public void SetIsTagSelected(EquipmentTag tag, bool value)
		{
			_userLibrary.Remove<TagUnselectedFact>(f => f.Guid == tag.Guid);
			if (!value)
			{
				var fact = FactPool.Get<TagUnselectedFact>();
				fact.Guid = tag.Guid;
				_userLibrary.Add(fact);
			}

			Process();
		}

		public void SetMemoryCard(Guid controllerId, string mlfb)
		{
			_userLibrary.Remove<SelectedMemoryCardMlfbFact>(f => f.ControllerId == controllerId);
			var fact = FactPool.Get<SelectedMemoryCardMlfbFact>();
			fact.ControllerId = controllerId;
			fact.Mlfb = mlfb;
			_userLibrary.Add(fact);
			Process();
		}

		/// <summary>
		/// Stores only true as a fact; false removes any choice, leaving the effective value to the
		/// rules and to the false default in GetPowerSupplyAutoCreate.
		/// </summary>
		public void SetPowerSupplyAutoCreate(Guid controllerId, bool create)
		{
			_userLibrary.Remove<SelectedPowerSupplyAutoCreateFact>(f => f.ControllerId == controllerId);
			if (create)
			{
				var fact = FactPool.Get<SelectedPowerSupplyAutoCreateFact>();
				fact.ControllerId = controllerId;
				fact.AutoCreate = true;
				_userLibrary.Add(fact);
			}

			Process();
		}

		public void SetPowerSupplyInputVoltageType(Guid controllerId,
			PowerSupplyInputVoltageType inputVoltageType)
		{
			_userLibrary.Remove<SelectedPowerSupplyInputVoltageTypeFact>(f => f.ControllerId == controllerId);
			var fact = FactPool.Get<SelectedPowerSupplyInputVoltageTypeFact>();
			fact.ControllerId = controllerId;
			fact.InputVoltageType = inputVoltageType;
			_userLibrary.Add(fact);
			Process();
		}

		public void SetPowerSupplyLocationTag(Guid controllerId, string tagGuid)
		{
			_userLibrary.Remove<SelectedPowerSupplyLocationTagFact>(f => f.ControllerId == controllerId);
			var fact = FactPool.Get<SelectedPowerSupplyLocationTagFact>();
			fact.ControllerId = controllerId;
			fact.TagGuid = tagGuid;
			_userLibrary.Add(fact);
			Process();
		}

		public void SetPowerSupplyName(Guid controllerId, string name)
		{
			_userLibrary.Remove<SelectedPowerSupplyNameFact>(f => f.ControllerId == controllerId);
			var fact = FactPool.Get<SelectedPowerSupplyNameFact>();
			fact.ControllerId = controllerId;
			fact.Name = name;
			_userLibrary.Add(fact);
			Process();
		}

		public void SetPowerSupplyUnitTag(Guid controllerId, string tagGuid)
		{
			_userLibrary.Remove<SelectedPowerSupplyUnitTagFact>(f => f.ControllerId == controllerId);
			var fact = FactPool.Get<SelectedPowerSupplyUnitTagFact>();
			fact.ControllerId = controllerId;
			fact.TagGuid = tagGuid;
			_userLibrary.Add(fact);
			Process();
		}

		public void SetSelectedConcurrencyFactor(Guid controllerId, int factor)
		{
			_userLibrary.Remove<SelectedConcurrencyFactorFact>(f => f.ControllerId == controllerId);
			var fact = FactPool.Get<SelectedConcurrencyFactorFact>();
			fact.ControllerId = controllerId;
			fact.Value = factor;
			_userLibrary.Add(fact);
			Process();
		}

		public void SetSelectedPowerSupplyProductionLine(Guid controllerId,
			PowerSupplyProductLine productLine)
		{
			_userLibrary.Remove<SelectedPowerSupplyProductLineFact>(f => f.ControllerId == controllerId);
			var fact = FactPool.Get<SelectedPowerSupplyProductLineFact>();
			fact.ControllerId = controllerId;
			fact.ProductLine = productLine;
			_userLibrary.Add(fact);
			Process();
		}

		/// <summary>
		/// The shape that Serialize writes and Deserialize reads. Facts is typed as the base Fact
		/// and depends on the $type entries to restore the concrete classes.
		/// </summary>
		private sealed class SerializationContent
		{
			public List<Guid> ControllerIds { get; set; } = null!;
			public List<Fact> Facts { get; set; } = null!;
		}
	}
}
