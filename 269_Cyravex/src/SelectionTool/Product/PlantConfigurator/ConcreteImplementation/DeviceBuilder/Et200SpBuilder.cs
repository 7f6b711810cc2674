/*
 * Builds the central rack of one station from configured module rows, putting a base unit
 * accessory under each plugged module. For each module it picks a base unit with or without infeed
 * (24 V, and for motor starters also 500 V). The choice depends on the load group current limits
 * and on changes between modules in the "AsiModule" article group and other modules. A row passed
 * to SetCurrentModuleProperties caches the base unit candidates that AddModuleWithBaseUnit then
 * uses; AddAsiMaster and AddBaSendModule look up their own accessories. Base units placed without
 * infeed that have an infeed variant are recorded so InsertAdditionalLoadGroups can convert some
 * of them later. When a motor starter follows a module that is not a motor starter, the occupied
 * slots from the motor starter onward shift one slot right and a cover module with base unit fills
 * the gap.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.PropertyGrid;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Business.Calculation.IoSystems;
using Cyravex.SelectionTool.Business.Filters.ArticlePropertiesFilter;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Shared.Units;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
	internal class Et200SpBuilder : BuilderBase
	{
		private readonly Rack _rack;
		/// <summary>
		/// One more than the interface module's "MaxModuleCount" property; CreateSlots creates this
		/// many slot names.
		/// </summary>
		private readonly int _slotCount;
		/// <summary>
		/// Pairs of an already added base unit without infeed and the article number of its infeed
		/// variant. InsertAdditionalLoadGroups rewrites the Mlfb of some of these in place.
		/// </summary>
		private readonly IList<(Accessory BaseUnit, string BaseUnitWithInfeed)> _upgradeableBaseUnits = new List<(Accessory BaseUnit, string BaseUnitWithInfeed)>();

		/// <summary>
		/// Base unit candidates for the current row, filled by SetCurrentModuleProperties; each is
		/// null when no accessory matches.
		/// </summary>
		private string _currentBaseUnitWithInfeed;
		private string _currentBaseUnitWithInfeed24VAndWithInfeed500V;
		private string _currentBaseUnitWithInfeed24VAndWithoutInfeed500V;
		private string _currentBaseUnitWithoutInfeed;
		private string _currentBaseUnitWithoutInfeed24VAndWithInfeed500V;
		private string _currentBaseUnitWithoutInfeed24VAndWithoutInfeed500V;
		private ModuleRowData _currentRow;

		public Et200SpBuilder(
			ServiceWrapper serviceWrapper,
			ISolutionGraph solutionGraph,
			DeviceInfo deviceInfo,
			string imMlfb,
			Project parent)
			: base(serviceWrapper, solutionGraph, deviceInfo, parent)
		{
			AddFailsafeProperty();

			// Example: a "MaxModuleCount" of 30 gives 31 slots.
			_slotCount = ServiceWrapper.GetIntPropertyValue(imMlfb, "MaxModuleCount") + 1;

			_rack = CreateRack(true, "Central");
		}

		protected override int RackOrderQuantity => 0;

		public bool AddAsiMaster(string mlfb)
		{
			var baseUnits = ServiceWrapper.GetAvailableAccessories(mlfb).ToList();
			var baseUnitWithInfeed = ServiceWrapper.FilterByInfeed(baseUnits, true).FirstOrDefault();
			var baseUnitWithoutInfeed = ServiceWrapper.FilterByInfeed(baseUnits, false).FirstOrDefault();

			// Computed before AddModule, so CurrentModule is still the preceding module and the
			// load group table does not yet include the new one.
			var needsInfeed = NeedsInfeed(mlfb, CurrentModule.Mlfb);

			if (!AddModule(mlfb))
			{
				return false;
			}

			AddBaseUnit(needsInfeed, baseUnitWithInfeed, baseUnitWithoutInfeed);

			return true;
		}

		public void AddBaSendModule()
		{
			// First throws when the group has no member; a missing accessory is reported with its
			// own exception below.
			var moduleMlfb = ServiceWrapper.GetArticleGroupMembers("ET200_SP", "BA-Send").First();
			AddModule(moduleMlfb);
			var accessuryMlfb = ServiceWrapper.GetAvailableAccessories(moduleMlfb)
				.FirstOrDefault();
			if (accessuryMlfb is null)
			{
				throw new PlantConfiguratorException("Accessory for Module BaSend " + moduleMlfb + " not found.");
			}

			AddAccessory(accessuryMlfb);
		}

		private void AddBaseUnit(bool needsInfeed, string baseUnitWithInfeed, string baseUnitWithoutInfeed)
		{
			// Falls back to the base unit without infeed when infeed is needed but no infeed
			// variant exists; if neither exists, no base unit is added.
			var accessory = needsInfeed && baseUnitWithInfeed != null
				? baseUnitWithInfeed
				: baseUnitWithoutInfeed;

			if (accessory is null)
			{
				return;
			}

			// When the without-infeed candidate is not in the "BaseUnit" article group, the infeed
			// variant is used even though no infeed is needed.
			if (!ServiceWrapper.ProductService.IsMemberOfArticleGroup(baseUnitWithoutInfeed, "BaseUnit") && !needsInfeed)
			{
				accessory = baseUnitWithInfeed;
			}

			var addedAccessory = AddAccessory(accessory);
			// Only base units that could still be swapped for an infeed variant are recorded.
			if (baseUnitWithInfeed != null && accessory != baseUnitWithInfeed)
			{
				_upgradeableBaseUnits.Add((addedAccessory, baseUnitWithInfeed));
			}
		}

		/// <summary>
		/// Chooses one of the four motor starter candidates cached by SetCurrentModuleProperties
		/// from the two flags; a missing candidate means no base unit is added.
		/// </summary>
		private void AddBaseUnit500V(bool needsInfeed24V, bool needsInfeed500V)
		{
			string accessory;
			if (needsInfeed24V && needsInfeed500V)
			{
				accessory = _currentBaseUnitWithInfeed24VAndWithInfeed500V;
			}
			else if (needsInfeed24V)
			{
				accessory = _currentBaseUnitWithInfeed24VAndWithoutInfeed500V;
			}
			else if (needsInfeed500V)
			{
				accessory = _currentBaseUnitWithoutInfeed24VAndWithInfeed500V;
			}
			else
			{
				accessory = _currentBaseUnitWithoutInfeed24VAndWithoutInfeed500V;
			}

			if (accessory is null)
			{
				return;
			}

			AddAccessory(accessory);
		}

		/// <summary>
		/// Plugs a module with a fixed article number into the given slot and attaches a base unit
		/// with a fixed article number to it.
		/// </summary>
		private static void AddBaseUnitCover(ISolutionGraph solutionGraph, Slot slot)
		{
			const string DummyModuleMlfb = "6ES7133-6CV15-1AM0";
			const string DummyBaseUnitMlfb = "6ES7193-6BP00-0BA0";
			var module = SolutionFactory.CreateModule(DummyModuleMlfb);
			var accesory = SolutionFactory.CreateAccessory(DummyBaseUnitMlfb);
			slot.Add(module, solutionGraph);
			solutionGraph.AddAccessory(module, accesory);
		}

		private bool AddEnergyMeterModuleWithBaseUnit()
		{
			// The result of AddModule is ignored, so this method returns true even if the module
			// was not plugged.
			AddModule(_currentRow.Mlfb);

			const string range500AvBaseModuleMlfb = "6ES7193-6BP00-0BD0";
			AddAccessory(range500AvBaseModuleMlfb);

			// Records the fixed base unit and a disabled energy transformer as the module's user
			// selection.
			var userSelectionProperties = new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>("EnergyTransformerSelector.Page.BaseUnit", range500AvBaseModuleMlfb),
				new KeyValuePair<string, string>("EnergyTransformerSelector.Page.EnergyTransformerEnable", "EnergyTransformerSelector.EnergyTransformerEnable.No"),
			};

			AddModuleUserSelection(userSelectionProperties);

			return true;
		}

		/// <summary>
		/// Needs a prior SetCurrentModuleProperties call for _currentRow and the cached base units.
		/// Communication processors get no base unit, while motor starters and energy meters have
		/// their own base unit rules.
		/// </summary>
		public bool AddModuleWithBaseUnit()
		{
			if (ServiceWrapper.IsCommunicationProcessor(_currentRow.Mlfb))
			{
				return AddModule(_currentRow.Mlfb);
			}

			if (ServiceWrapper.IsMotorStarter(_currentRow.Mlfb))
			{
				return AddMotorStarterModuleWithBaseUnit();
			}

			if (IsEnergyMeter(_currentRow.Mlfb))
			{
				return AddEnergyMeterModuleWithBaseUnit();
			}

			// Evaluated before AddModule so the comparison is with the module that precedes the
			// new one.
			var needsInfeed = NeedsInfeed(_currentRow.Mlfb, CurrentModule.Mlfb);
			if (AddModule(_currentRow.Mlfb))
			{
				AddBaseUnit(needsInfeed, _currentBaseUnitWithInfeed, _currentBaseUnitWithoutInfeed);
				return true;
			}

			return false;
		}

		/// <summary>
		/// Adds the first "Fan" group member only when a fan is recommended for the motor starter
		/// and not already included; otherwise nothing is added.
		/// </summary>
		private void AddMotorStarterFanIfNecessary(string motorStarterMlfb)
		{
			if (!Et200SpHelper.IsFanRecomendForArticle(ServiceWrapper.ProductService, motorStarterMlfb))
			{
				return;
			}

			if (Et200SpHelper.IsFanAlreadyIncludedForArticle(ServiceWrapper.ProductService, motorStarterMlfb))
			{
				return;
			}

			var fanMlfb = ServiceWrapper.GetArticleGroupMembers("ET200_SP", "Fan").FirstOrDefault();
			if (fanMlfb is null)
			{
				return;
			}

			AddAccessory(fanMlfb);
		}

		private bool AddMotorStarterModuleWithBaseUnit()
		{
			// Both infeed checks run before the module is added, against the current rack state.
			var needsInfeed24V = NeedsInfeed(_currentRow.Mlfb, CurrentModule.Mlfb);
			var needsInfeed500V = NeedsInfeed500V(_currentRow.Mlfb);
			var added = AddMotorStarterModuleWithBaseUnit(needsInfeed24V, needsInfeed500V);

			// Runs after the motor starter is plugged, so CurrentSlot is the slot that now holds
			// it.
			if (IsMotorStarterDummyBaseUnitNeeded())
			{
				TryInsertBaseUnitCoverModuleInPredecessorSlot();
			}

			return added;
		}

		private bool AddMotorStarterModuleWithBaseUnit(bool needsInfeed24V, bool needsInfeed500V)
		{
			// Captured before AddModule, so this tells whether the preceding module is a motor
			// starter.
			var moduleBefore = ServiceWrapper.IsMotorStarter(CurrentModule.Mlfb);
			var addedModule = AddModule(_currentRow.Mlfb);
			AddMotorStarterFanIfNecessary(_currentRow.Mlfb);

			// A motor starter that does not follow another motor starter always gets the base unit
			// with both 24 V and 500 V infeed.
			if (!moduleBefore)
			{
				AddBaseUnit500V(true, true);
			}
			else
			{
				if (needsInfeed24V && needsInfeed500V)
				{
					AddBaseUnit500V(true, true);
				}
				else if (needsInfeed24V)
				{
					AddBaseUnit500V(true, false);
				}
				else if (needsInfeed500V)
				{
					AddBaseUnit500V(false, true);
				}
				else
				{
					AddBaseUnit500V(false, false);
				}
			}

			// Reports only whether the module was plugged; the base unit and fan are added either
			// way.
			return addedModule;
		}

		/// <summary>
		/// True when at least one empty slot exists at or after the position, so there is room to
		/// shift modules right by one. Example: occupied slots 2 to 5 and an empty slot 6 give true
		/// for position 3.
		/// </summary>
		private bool CanMoveSlots(Rack rack, int newSlotPositon)
		{
			return SolutionGraph.GetSlots(rack)
				.Where(slot => (slot.SlotPositionInRack >= newSlotPositon) && SolutionGraph.GetModule(slot) is null)
				.OrderBy(slot => slot.SlotPositionInRack).Count() >= 1;
		}

		protected override bool CanPlugWithAdditionalPlugRestrictions(Slot slot, Module module)
		{
			return CatalogFilter.CanPlugInto(slot, module);
		}

		protected override void CreateSlots(Rack rack)
		{
			var slotNames = Et200SpHelper.CreateSlotNames(_slotCount);
			SolutionGraph.CreateSlots(rack, slotNames);
		}

		private IEnumerable<string> GetConfiguredAccessories(string mlfb, string connectionType, bool needsTemperatureCapture)
		{
			// Sorted in descending order before filtering; the callers take FirstOrDefault of the
			// filtered results.
			var availableAccessories = ServiceWrapper.GetAvailableAccessories(mlfb).OrderByDescending(s => s);
			var accessoriesOfSpecificConnectionType = ServiceWrapper.FilterByAuxTerminal(availableAccessories, mlfb, connectionType);
			var accessoriesWithTemperatureCapture = ServiceWrapper.FilterByTemperatureCapture(accessoriesOfSpecificConnectionType, needsTemperatureCapture);
			return accessoriesWithTemperatureCapture;
		}

		protected override Slot GetPluggableSlot(Module module)
		{
			// Only the central rack created in the constructor is searched; null when no slot
			// accepts the module.
			return _rack.GetSlots(SolutionGraph).FirstOrDefault(slot => CanPlugInto(slot, module));
		}

		/// <summary>
		/// Strictly after the position and ascending, so the first element is the slot right behind
		/// it; MoveModules relies on this order.
		/// </summary>
		private IEnumerable<Slot> GetSlotsToMove(Rack rack, int newSlotPositon)
		{
			// apply all non-empty slots
			return SolutionGraph.GetSlots(rack)
				.Where(slot => slot.SlotPositionInRack > newSlotPositon && SolutionGraph.GetModule(slot) != null)
				.OrderBy(slot => slot.SlotPositionInRack).ToList();
		}

		public void InsertAdditionalLoadGroups(int minLoadGroups)
		{
			// Every base unit that supports infeed already starts a load group and counts toward
			// minLoadGroups.
			var accessories = Modules.SelectMany(module => module.GetSubArticlesDirect<Article>(SolutionGraph));
			var existingLoadGroups = accessories.Count(accessory => ServiceWrapper.SupportsInfeed(accessory.Mlfb));

			// Add as many additional load groups as existing baseunits can be converted to
			var additionalLoadGroups = System.Math.Min(minLoadGroups - existingLoadGroups, _upgradeableBaseUnits.Count);

			// Distribute load-group-upgrades on baseunits
			var baseUnitCount = _upgradeableBaseUnits.Count;
			for (var loadGroup = 0; loadGroup < additionalLoadGroups; ++loadGroup)
			{
				for (var baseUnit = 0; baseUnit < baseUnitCount; ++baseUnit)
				{
					// Picks the first base unit whose share of the range reaches this upgrade,
					// spreading upgrades evenly. Example: 4 upgradeable base units and 2
					// additional load groups: upgrade 0 needs 4 <= 3*(b+1), so b = 1; upgrade 1
					// needs 8 <= 3*(b+1), so b = 2. A negative or zero count skips the loop.
					if (((loadGroup + 1) * baseUnitCount <= (additionalLoadGroups + 1) * (baseUnit + 1)))
					{
						_upgradeableBaseUnits[baseUnit].BaseUnit.Mlfb = _upgradeableBaseUnits[baseUnit].BaseUnitWithInfeed;
						break;
					}
				}
			}
		}

		private bool IsAsiModule(string mlfb)
		{
			return ServiceWrapper.IsMemberOfArticleGroup(mlfb, "AsiModule");
		}

		private bool IsEnergyMeter(string mlfb)
		{
			return ServiceWrapper.IsMemberOfArticleGroup(mlfb, "EnergyMeter");
		}

		/// <summary>
		/// Wraps the article number in a new Module only to pass it to the 500 V load group
		/// calculation.
		/// </summary>
		private bool IsLoadGroup500VFull(string nextModuleMlfb)
		{
			var currentModule = new Module(nextModuleMlfb);
			var productService = ServiceWrapper.ProductService;
			return CalculationServiceEt200Sp.CalculateLoadGroup500VIsFull(Device, SolutionGraph, currentModule, productService);
		}

		private bool IsLoadGroupFull(string nextModuleMlfb)
		{
			var searchLoadGroupCurrentDataTable = CalculationService.CalculateDataTable("Limits.LoadGroupCurrent", Device, SolutionGraph);

			var lastRow = searchLoadGroupCurrentDataTable.Rows.OfType<DataRow>().LastOrDefault();
			// A missing last row or a row without exactly four columns is treated as a full load
			// group, which makes NeedsInfeed return true.
			if (lastRow is null || lastRow.ItemArray.Length != 4)
			{
				return true;
			}

			var max = ((CalculationResult)lastRow.ItemArray[3]).ValueWithUnit;
			var sum = ((CalculationResult)lastRow.ItemArray[2]).ValueWithUnit;

			var maxSum = Et200SpHelper.CalculateMaxSumCurrent(Device, nextModuleMlfb, ServiceWrapper.ProductService);
			var defaultSum = Et200SpHelper.CalculateDefaultSumCurrent(maxSum);

			// Full when the next module's default current would push the sum past the limit.
			// Example: max 10 A, sum 8 A, default 3 A gives 10 < 11, so full.
			return max < sum + defaultSum;
		}

		private bool IsMotorStarterDummyBaseUnitNeeded()
		{
			if (CurrentSlot is null)
			{
				return false;
			}

			// The predecessor of the slot holding the new motor starter; the cover is needed
			// unless that module is a motor starter.
			var previousModule = SolutionGraph.GetPredecessorSlot(CurrentSlot).PluggedModule(SolutionGraph);
			return !ServiceWrapper.IsMemberOfArticleGroup(previousModule.Mlfb, "MotorStarter");
		}

		protected override bool LoadPowerExceeded()
		{
			// no power calculation necessary for ET200 SP
			return false;
		}

		private static void MoveModules(ISolutionGraph solutionGraph, ICollection<Slot> slotsToMove)
		{
			// The successor of the last occupied slot; every slot behind it is empty, so it can
			// receive a module.
			var insertSlot = slotsToMove.Last().GetSuccessorSlot(solutionGraph);
			if (insertSlot != null && slotsToMove.Count > 0)
			{
				var firstMoveSlotPosition = slotsToMove.First().SlotPositionInRack;
				var insertSlotPosition = insertSlot.SlotPositionInRack;

				// move backwards as module must not already exist at position
				for (var slotIndex = insertSlotPosition; slotIndex > firstMoveSlotPosition; slotIndex--)
				{
					var moveSlot = slotsToMove.FirstOrDefault(slot => slot.SlotPositionInRack == slotIndex - 1);
					var module = solutionGraph.GetModule(moveSlot);

					moveSlot.GetSuccessorSlot(solutionGraph).RePlug(module, solutionGraph);
				}
			}
		}

		private bool NeedsInfeed(string mlfb, string previousModuleMlfb)
		{
			var loadGroupFull = IsLoadGroupFull(mlfb);
			var needsInfeedAfterAsiModule = NeedsInfeedAfterAsiModule(mlfb, previousModuleMlfb);
			var needsInfeedAfterNonAsiModule = NeedsInfeedAfterNonAsiModule(mlfb, previousModuleMlfb);
			var isElectricityMeter = ServiceWrapper.ProductService.IsMemberOfArticleGroup(mlfb, "EnergyMeter")
				&& ServiceWrapper.ProductService.IsMemberOfArticleGroup(previousModuleMlfb, "Interfacemodule");

			// Infeed is needed when the load group is full, except for an energy meter right after
			// an interface module. It is also needed at any change between an "AsiModule" group
			// member and a non-member, in either direction.
			return loadGroupFull && !isElectricityMeter || needsInfeedAfterAsiModule || needsInfeedAfterNonAsiModule;
		}

		private bool NeedsInfeed500V(string mlfb)
		{
			return IsLoadGroup500VFull(mlfb);
		}

		private bool NeedsInfeedAfterAsiModule(string mlfb, string previousModuleMlfb)
		{
			return !IsAsiModule(mlfb) && IsAsiModule(previousModuleMlfb);
		}

		private bool NeedsInfeedAfterNonAsiModule(string mlfb, string previousModuleMlfb)
		{
			return IsAsiModule(mlfb) && !IsAsiModule(previousModuleMlfb);
		}

		protected override void OnModulePlugged(Module module)
		{
			base.OnModulePlugged(module);

			var articlePropertyFilter = ArticlePropertyFilterFactory.GetArticlePropertyFilter(Device.DeviceTypeId);
			// A device type without a property filter gets no default properties.
			var propertyKeyValueContainer = articlePropertyFilter?.GetFilteredPropertyItems(module, SolutionGraph, ServiceWrapper.ProductService, ServiceLocator.Current.GetInstance<IEquipmentIdentifierService>());
			if (propertyKeyValueContainer is null || propertyKeyValueContainer.PropertyGridItems is null)
			{
				return;
			}

			foreach (var propertyGridItem in propertyKeyValueContainer.PropertyGridItems)
			{
				// Writes each filtered item's default value as a module property.
				module.SetProperty(propertyGridItem.SettingName, propertyGridItem.DefaultValue, true);
			}

			// ArticlePropertyFilter might change EquipmentLabel and this should only appear in the properties window
			module.RemoveProperty("EquipmentLabel");
		}

		/// <summary>
		/// Call before AddModuleWithBaseUnit. Each base unit field holds the first match of its
		/// infeed filter among the row's configured accessories, or null.
		/// </summary>
		public void SetCurrentModuleProperties(ModuleRowData row)
		{
			_currentRow = row;
			var accessories = GetConfiguredAccessories(row.Mlfb, row.ConnectionType, row.Temperature).ToList();

			_currentBaseUnitWithInfeed = ServiceWrapper.FilterByInfeed(accessories, true).FirstOrDefault();
			_currentBaseUnitWithoutInfeed = ServiceWrapper.FilterByInfeed(accessories, false).FirstOrDefault();

			_currentBaseUnitWithInfeed24VAndWithInfeed500V = ServiceWrapper.FilterByInfeedMotorstarter(accessories, true, true).FirstOrDefault();
			_currentBaseUnitWithInfeed24VAndWithoutInfeed500V = ServiceWrapper.FilterByInfeedMotorstarter(accessories, true, false).FirstOrDefault();
			_currentBaseUnitWithoutInfeed24VAndWithInfeed500V = ServiceWrapper.FilterByInfeedMotorstarter(accessories, false, true).FirstOrDefault();
			_currentBaseUnitWithoutInfeed24VAndWithoutInfeed500V = ServiceWrapper.FilterByInfeedMotorstarter(accessories, false, false).FirstOrDefault();
		}

		private void TryInsertBaseUnitCoverModuleInPredecessorSlot()
		{
			// The slot before the motor starter; the slots after it, starting with the motor
			// starter's own slot, are shifted.
			var newSlotPosition = CurrentSlot.SlotPositionInRack - 1;
			var rack = Device.GetArticlesUnplugged<Rack>(SolutionGraph).First();

			if (CanMoveSlots(rack, newSlotPosition))
			{
				var slotsToMove = GetSlotsToMove(rack, newSlotPosition).ToList();
				MoveModules(SolutionGraph, slotsToMove);
				// The first moved slot is the motor starter's old slot, now empty, so the cover
				// lands between the preceding module and the motor starter. Nothing happens when
				// no empty slot is left.
				AddBaseUnitCover(SolutionGraph, slotsToMove.First());
			}
		}
	}
}
