/*
 * Builds ET 200SP devices for every unit/IM pair in the model, and ET 200AL devices for the units
 * connected to them. Each pair is built once per copy of its selected unit factor, and each copy
 * gets its own project. Within a copy, ET 200SP devices are filled in order: an optional BA-Send
 * module, then the unit's AS-i masters with their accessories, then modules with communication
 * processors first. A new device is opened whenever the current one refuses a module. Connected
 * units then fill ET 200AL builders that take the created ET 200SP devices one by one, falling
 * back to a builder with its own IM. The worker's cancellation flag is polled throughout, and
 * two-slot base unit optimization runs last when selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.AsiSystemConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.SelectionTool.Product.PlantConfigurator.ValueObjects;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.DeviceBuilder
{
	/// <summary>
	/// Device creator for ET 200SP units; all construction is delegated to the base class.
	/// </summary>
	internal class Et200SpDeviceCreator : DeviceCreator
	{
		public Et200SpDeviceCreator(ResultCalculatorBase resultCalculator,
		                            CompositionToProjectMapping compositionToProjectMapping,
		                            DeviceCollector deviceCollector)
			: base(resultCalculator,
			       compositionToProjectMapping,
			       deviceCollector)
		{
		}

		/// <summary>
		/// Places masters from the top of the stack until the builder refuses one. A master is
		/// popped only after it and its non-empty accessory MLFBs are added, so a refused master
		/// stays on the stack for the next device. For example, with 3 masters and room for 2, one
		/// master remains and no exception is thrown. An empty stack returns at once.
		/// </summary>
		private static void AddAsiMasters(Stack<KeyValuePair<string, List<string>>> masters, Et200SpBuilder builder)
		{
			if (!masters.Any())
			{
				return;
			}

			var count = masters.Count;
			while (masters.Count > 0)
			{
				var asiMaster = masters.Peek();
				var asiMasterMlfb = asiMaster.Key;
				var added = builder.AddAsiMaster(asiMasterMlfb);
				if (!added)
				{
					break;
				}

				foreach (var accessory in asiMaster.Value.Where(accessory => !string.IsNullOrEmpty(accessory)))
				{
					builder.AddAccessory(accessory);
				}

				masters.Pop();
			}

			// If a non-empty stack lost nothing, not even one master fit. Throwing here also ends
			// the caller's loop that opens new devices while masters remain, which would otherwise
			// never finish.
			if (count == masters.Count)
			{
				throw new PlantConfiguratorException("Could not add any AS-i Masters.");
			}
		}

		public override void CreateDevices(Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects.IResultWorker worker)
		{
			var unitImPairs = StructureHelper.GetUnitImPairsInside(Model);
			foreach (var unitImPair in unitImPairs)
			{
				// Cancelling returns before base unit optimization, so already created devices
				// stay unoptimized.
				if (worker is { CancellationPending: true })
				{
					return;
				}

				CreateDevicesForUnit(unitImPair, worker);
			}

			// Optimization runs only when the option value equals the two-slot setting.
			if (!ShouldOptimizeBaseUnits())
			{
				return;
			}

			foreach (var device in Devices)
			{
				new BaseUnitOptimizer(this.ServiceWrapper.ProductService).Optimize(device,
				                                                                   SolutionGraph);
			}
		}

		private void CreateDevicesForUnit(UnitImPair unitImPair, Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects.IResultWorker worker)
		{
			// Each copy index from 0 to factor-1 gets its own project. For example, a factor of 3
			// builds copies 0, 1 and 2. A factor of 0 or less builds nothing.
			var factor = StructureHelper.GetSelectedUnitFactor(Model, unitImPair.Unit);
			for (var copyNumberEt200Sp = 0; copyNumberEt200Sp < factor; ++copyNumberEt200Sp)
			{
				if (worker is { CancellationPending: true })
				{
					return;
				}

				var project = CreateProjectForUnit(unitImPair.Unit, copyNumberEt200Sp, factor);
				CreateEt200SpAndEt200Al(unitImPair, worker, copyNumberEt200Sp, project);
				ResetNetworkingGroupId();
			}
		}

		private bool ShouldOptimizeBaseUnits()
		{
			return StructureHelper.GetBaseUnitOptimizationOption(Model)
			                      .ValueIsEqualTo("BaseUnitOptimization.TwoSlot");
		}

		/// <summary>
		/// Takes and removes the first remaining ET 200SP device, so that device is not offered
		/// again. The returned ET 200AL builder is tied to that device and uses the unit's module
		/// distance option. When no devices remain, the builder is created with its own IM under
		/// the parent project.
		/// </summary>
		private Et200AlBuilder CreateEt200AlBuilderInEt200SpIfPossible(UserSelectionConfiguratorListElement unit,
		                                                     ICollection<Device> et200SpDevices,
		                                                     Project parent)
		{
			if (!et200SpDevices.Any())
			{
				return CreateEt200AlBuilderWithIm(unit,
				                                  parent);
			}

			var et200SpDevice = et200SpDevices.First();
			et200SpDevices.Remove(et200SpDevice);
			var distanceOption = StructureHelper.GetUnitModuleDistanceOption(Model,
			                                                                 unit);
			return CreateEt200AlInEt200SpBuilder(distanceOption.Value,
			                                     et200SpDevice);
		}

		private void CreateEt200AlDevicesConnectedToEt200Sp(UserSelectionConfiguratorListElement et200SpUnit,
		                                                    Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects.IResultWorker worker,
		                                                    int copyNumberEt200Sp,
		                                                    ICollection<Device> et200SpDevices,
		                                                    Project parent)
		{
			var connectedUnits = UnitConnectionHelper.GetConnectedUnits(Model,
			                                                            et200SpUnit);
			foreach (var connectedUnit in connectedUnits)
			{
				// The mapping is recorded before the cancellation check, so a connected unit can
				// be mapped without its devices being built.
				AddCompositionToProjectMapping(connectedUnit,
				                               copyNumberEt200Sp,
				                               parent);
				if (worker is { CancellationPending: true })
				{
					return;
				}

				CreateEt200AlDevicesInEt200SpIfPossible(connectedUnit,
				                                        et200SpDevices,
				                                        parent);
			}
		}

		/// <summary>
		/// Modules are added in communication-processor-first order, each MLFB repeated ModuleCount
		/// times. When the current builder refuses, the remaining ET 200SP devices are tried in
		/// turn, and each one tried is consumed. If none accepts, the list is empty, so the next
		/// builder gets its own IM. If even that builder refuses the module, an exception is
		/// thrown. For example, with ModuleCount 4 and room for 3, the fourth module moves to the
		/// next builder.
		/// </summary>
		private void CreateEt200AlDevicesInEt200SpIfPossible(UserSelectionConfiguratorListElement unit,
		                                                     ICollection<Device> et200SpDevices,
		                                                     Project parent)
		{
			var moduleRowDataCollection = GetModuleRowData(unit);
			var builder = CreateEt200AlBuilderInEt200SpIfPossible(unit,
			                                                      et200SpDevices,
			                                                      parent);
			foreach (var moduleRowData in moduleRowDataCollection)
			{
				var mlfbs = Enumerable.Repeat(moduleRowData.Mlfb,
				                              moduleRowData.ModuleCount);

				foreach (var mlfb in mlfbs)
				{
					var moduleAdded = builder.AddModule(mlfb);
					if (moduleAdded)
					{
						continue;
					}

					var added = false;
					while (et200SpDevices.Any())
					{
						builder = CreateEt200AlBuilderInEt200SpIfPossible(unit,
						                                                     et200SpDevices,
						                                                     parent);
						if (builder.AddModule(mlfb))
						{
							added = true;
							break;
						}
					}

					if (!added)
					{
						builder = CreateEt200AlBuilderInEt200SpIfPossible(unit,
						                                                  et200SpDevices,
						                                                  parent);
						if (!builder.AddModule(mlfb))
						{
							throw new PlantConfiguratorException("Could not add module to newly created ET 200AL device or rack: " + mlfb);
						}
					}
				}
			}

			
			// The unit itself is passed where the ET 200SP path passes the IM.
			CreatePanel(unit,
			            parent,
			            unit);
		}
		
		private void CreateEt200SpAndEt200Al(UnitImPair unitImPair,
		                                     Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects.IResultWorker worker,
		                                     int copyNumberEt200Sp,
		                                     Project parent)
		{
			var moduleRowDataCollection = GetModuleRowData(unitImPair.Unit);

			var builder = CreateEt200SpBuilderFromUnitImPair(unitImPair,
			                                                 parent);
			// Collects every ET 200SP device created for this copy. The ET 200AL step later
			// consumes this list from the front.
			var allEt200SpDevices = new List<Device>
			                        {
				                        builder.Device,
			                        };

			// Defaults to 1 when the option has no value. The value is passed to
			// InsertAdditionalLoadGroups each time a device is closed.
			var maxModuleGroupsEt200Sp = StructureHelper.GetMinLoadGroupsOption(Model,
			                                                                    "DecentralModules")
			                                            .GetValueOrDefault(1);

			// When connected units exist, every ET 200SP device opened below also gets a BA-Send
			// module.
			var hasConnectedComponentToEt200Sp = NeedBaSend(unitImPair);
			if (hasConnectedComponentToEt200Sp)
			{
				builder.AddBaSendModule();
			}

			// The Stack constructor pushes items in enumeration order, leaving the last on top.
			// Reversing first puts the first master on top, so masters are placed in the order
			// GetAsiMasters yields them.
			var asiMasters = new Stack<KeyValuePair<string, List<string>>>(GetAsiMasters(unitImPair.Unit)
				.Reverse());
			AddAsiMasters(asiMasters,
			              builder);

			foreach (var moduleRowData in moduleRowDataCollection)
			{
				// AddModuleWithBaseUnit takes no MLFB and uses these current properties. They must
				// be set again on every new builder before its first module.
				builder.SetCurrentModuleProperties(moduleRowData);
				var mlfbs = Enumerable.Repeat(moduleRowData.Mlfb,
				                              moduleRowData.ModuleCount);

				foreach (var mlfb in mlfbs)
				{
					if (worker is { CancellationPending: true })
					{
						return;
					}

					var moduleAddedToEt200Sp = builder.AddModuleWithBaseUnit();
					if (moduleAddedToEt200Sp)
					{
						continue;
					}

					// The full device gets its load groups before it is replaced. This mirrors the
					// final call after the loop.
					builder.InsertAdditionalLoadGroups(maxModuleGroupsEt200Sp);

					builder = CreateEt200SpBuilderFromUnitImPair(unitImPair,
					                                             parent);
					allEt200SpDevices.Add(builder.Device);
					if (hasConnectedComponentToEt200Sp)
					{
						builder.AddBaSendModule();
					}

					// Masters that did not fit on the earlier device go onto the new one ahead of
					// the pending module.
					AddAsiMasters(asiMasters,
					              builder);
					builder.SetCurrentModuleProperties(moduleRowData);
					var newDeviceAdded = builder.AddModuleWithBaseUnit();
					if (!newDeviceAdded)
					{
						throw new PlantConfiguratorException("Could not add module to newly created ET 200SP device: " + mlfb);
					}
				}
			}

			// Masters still left after all modules keep opening new devices. AddAsiMasters throws
			// if a fresh device takes none, so this loop cannot spin forever.
			while (asiMasters.Count > 0)
			{
				builder.InsertAdditionalLoadGroups(maxModuleGroupsEt200Sp);
				
				builder = CreateEt200SpBuilderFromUnitImPair(unitImPair,
				                                             parent);
				allEt200SpDevices.Add(builder.Device);
				if (hasConnectedComponentToEt200Sp)
				{
					builder.AddBaSendModule();
				}

				AddAsiMasters(asiMasters,
				              builder);
			}
			
			// Closes the last open device, which no earlier load-group call has covered.
			builder.InsertAdditionalLoadGroups(maxModuleGroupsEt200Sp);

			if (hasConnectedComponentToEt200Sp)
			{
				CreateEt200AlDevicesConnectedToEt200Sp(unitImPair.Unit,
				                                       worker,
				                                       copyNumberEt200Sp,
				                                       allEt200SpDevices,
				                                       parent);
			}

			// The panel is created with the IM, unlike the ET 200AL path.
			CreatePanel(unitImPair.Unit,
			            parent,
			            unitImPair.Im);
		}

		private Et200SpBuilder CreateEt200SpBuilderFromUnitImPair(UnitImPair unitImPair,
		                                                Project parent)
		{
			// The maximum width falls back to 200 when the unit option has no value.
			var maxWidth = StructureHelper.GetUnitMaxWidthOption(Model,
			                                                     unitImPair.Unit)
			                              .GetValueOrDefault(200);
			var busWalkMlfb = StructureHelper.GetImMlfbOption(Model,
			                                                  unitImPair.Im)
			                                 .Value;

			var title = CreateDeviceName(parent, "ET200_SP");
			return CreateEt200SpBuilder(title,
			                            busWalkMlfb,
			                            maxWidth,
			                            parent,
			                            unitImPair);
		}

		/// <summary>
		/// Yields nothing unless the AS-interface option is both visible and set to true. Each pair
		/// yielded is a master MLFB with a two-item accessory list.
		/// </summary>
		private IEnumerable<KeyValuePair<string, List<string>>> GetAsiMasters(UserSelectionConfiguratorListElement et200SpUnit)
		{
			var asInterfaceOption = StructureHelper.GetAsInterfaceOption(Model);

			if (!asInterfaceOption.Visible)
			{
				yield break;
			}

			if (!asInterfaceOption.ValueIsEqualTo(true))
			{
				yield break;
			}

			var allAsiUnits = StructureHelper.GetAllAsiUnits(Model);
			foreach (var asiUnit in allAsiUnits)
			{
				var connectionOption = StructureHelper.GetAsiCompositionToConnectToOption(Model,
				                                                                           asiUnit);
				var compositionToConnectTo = UnitConnectionHelper.GetSelectedCompositionToConnectTo(Model,
				                                                                                    connectionOption);
				var powerSupplyOption = AsiStructureHelper.GetAsiPowerSupplyMlfbOption(Model,
				                                                                       asiUnit);
				// A missing power supply or decoupling MLFB becomes an empty string. AddAsiMasters
				// skips empty strings, so the accessory list always has two entries.
				var powerSupplyMlfb = powerSupplyOption.HasValue
					                      ? powerSupplyOption.Value
					                      : string.Empty;

				var decouplingOption = AsiStructureHelper.GetAsiDecouplingMlfbOption(Model,
				                                                                     asiUnit);
				var decouplingMlfb = decouplingOption.HasValue
					                     ? decouplingOption.Value
					                     : string.Empty;

				var accessories = new List<string>
				                  {
					                  powerSupplyMlfb,
					                  decouplingMlfb,
				                  };

				// asimaster is in this et200sp
				if (compositionToConnectTo != et200SpUnit)
				{
					continue;
				}

				var asiMasterOption = AsiStructureHelper.GetAsiMasterMlfbOption(Model,
				                                                                asiUnit);
				// AS-i units connected to this composition but without a master MLFB are skipped.
				if (!asiMasterOption.HasValue)
				{
					continue;
				}

				yield return new KeyValuePair<string, List<string>>(asiMasterOption.Value,
				                                                    accessories);
			}
		}

		/// <summary>
		/// Splits the modules into communication processors and all others, keeping each group in
		/// its original order. Communication processors come first, so they are placed first on
		/// every device.
		/// </summary>
		private IEnumerable<ModuleRowData> GetModuleRowData(UserSelectionConfiguratorListElement unit)
		{
			var communicationProcessors = new List<ModuleRowData>();
			var others = new List<ModuleRowData>();
			var moduleRowDataCollection = ModuleRowDataHelper.GetModuleRowDataForUnit(this.ServiceWrapper,
			                                                                          Model,
			                                                                          unit);
			foreach (var moduleRowData in moduleRowDataCollection)
			{
				if (ServiceWrapper.IsCommunicationProcessor(moduleRowData.Mlfb))
				{
					communicationProcessors.Add(moduleRowData);
				}
				else
				{
					others.Add(moduleRowData);
				}
			}

			return communicationProcessors.Concat(others);
		}

		private bool NeedBaSend(UnitImPair unitImPair)
		{
			// Both conditions are needed: the model must contain ET 200SP and ET 200AL units, and
			// this unit must have at least one connected unit.
			return UnitConnectionHelper.HasEt200SpAndAl(Model) &&
			       UnitConnectionHelper.GetConnectedUnits(Model,
			                                              unitImPair.Unit)
			                           .Any();
		}
	}
}
