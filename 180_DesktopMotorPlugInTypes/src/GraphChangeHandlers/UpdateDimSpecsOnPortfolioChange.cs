/*
 * Reacts to a portfolio change on an axis by checking whether the motor's stored dimensioning
 * selections are still offered by the new motor series, supply system and gearbox series, and
 * resetting them to provider defaults if not. Handle finds the motor or drive-system device in the
 * axis's extensible group and reads the current selections through a MotorPersistence built over
 * the graph. It then runs a chain of validity checks that pass one running verdict along; after
 * the first, each check does its work only while that verdict is still true. If the verdict is
 * false, every available selection is reset, not only the failing one, and efficiency is reset too
 * even though it is never checked. Each Set...InTransaction helper writes only when the value
 * changes, and deletes the stored value when the new one is null or empty.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.PlugIn.Persistence;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Persistence;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;

namespace Desktop.Motor.PlugIn.Types.GraphChangeHandlers
{
    /// <summary>
    /// If series or other influencing entities change, we might need to update DimSpecs to be valid again
    /// e.g. 6SL3531-0YT00-0XA0 has no 12 poles - when changing it to 6SL3531-0YT00-8XA0, 
    /// cooling method needs to be changed also
    /// </summary>
    public sealed class UpdateDimSpecsOnPortfolioChange: IGraphChangeHandler<DimSpecRelevantPortfolioChange>
    {
        /// <summary>
        /// Supplies both the available and the default values per series. Every validity check and
        /// every reset queries it.
        /// </summary>
        private readonly IDimSpecDataProvider _dimSpecDataProvider;

        public UpdateDimSpecsOnPortfolioChange(IDimSpecDataProvider dimSpecDataProvider)
        {
            _dimSpecDataProvider = dimSpecDataProvider;
        }

        /// <summary>
        /// All current selections are read before anything is written, so each setter compares
        /// against the values from before this handler ran. The resets run in this order:
        /// pole/speed/frequency and windings first, then cooling methods, efficiency and gear
        /// lubricant, each only when its spec is available.
        /// </summary>
        public void Handle(DimSpecRelevantPortfolioChange graphChange)
        {
            //a new portfolio (e.g. drive system changed) means a new motor, but the "other things" need to changes
            //(path from parent device relevant objects)
            if (graphChange.AxisDriveTypeChanged)
                return;

            var extensibleGroup = graphChange.Graph.GetExtensibleGroup(graphChange.AxisId);
            // Takes the first device that is either a rotary motor or a drive system. A null group
            // or no such device yields null, which ends handling.
            var motorDevice = extensibleGroup?
                .GetDevices()
                .FirstOrDefault(device => device.DeviceType.DeviceTypeId == RotaryMotorDeviceType.GetInstance().DeviceTypeId ||
                                          device.DeviceType.DeviceTypeId == DriveSystemDeviceType.GetInstance().DeviceTypeId);

            //Hint: OnFpmNodeRemoved we do not need to handle this case, because we can not make further actions here
            //on this axis, in this config... The graph content will be deleted by axis axis in dealing with exceptions
            if (motorDevice == null)
                return;

            // Reads and writes go straight to the graph carried by the change, through property
            // persistence wrapped around it.
            var motorPersistence = new MotorPersistence(new TstPropertyPersistence(graphChange.Graph));
            var motor = new SizerMotor(motorDevice.Id);
            MotorSolution motorSolution = motorPersistence.GetMotorSolution(motor);

            // These nullable values, and the cooling list, are the baseline that both the validity
            // checks and the setters compare against.
            PoleSpeedFrequencySelection? poleSpeedFrequencySelection = motorPersistence.GetPoleSpeedFrequencySelection(motor).ToDomain();
            var coolingMethods = motorPersistence.GetCoolingMethods(motor).Select(x => x.ToDomain()).ToList();
            EfficiencyClass? efficiencyClassSelection = motorPersistence.GetRequiredEnergyEfficiency(motor).ToDomain();
            WindingsSelection? windingsSelection = motorPersistence.GetWindingsSelection(motor).ToDomain();
            GearLubricant? gearLubricant = motorPersistence.GetRequiredGearLubricant(motor).ToDomain();

            // Returns early only when every available spec still holds. A single failure leads to
            // all specs being reset below.
            if (OldSelectionIsStillValid(motorSolution, poleSpeedFrequencySelection, graphChange.MotorSeries,
                graphChange.StandardSupplySystem, windingsSelection, coolingMethods,
                graphChange.GearBoxSeries, graphChange.IsGearboxPortfolioEnabled, graphChange.GearboxCategory, gearLubricant))
            {
                return;
            }

            // Runs before the other resets. The windings default it picks depends on the new
            // pole/speed/frequency chosen inside it, not on the stored one.
            UpdatePoleSpeedFrequencyWindingInTransaction(motorPersistence, motor, graphChange.MotorSeries, graphChange.StandardSupplySystem, motorSolution, poleSpeedFrequencySelection, windingsSelection);

            if (MotorDimensioningSpecifications.IsAvailable_CoolingMethod(false))
            {
                // Cooling methods are replaced by the whole set the series offers, not by a single
                // default.
                var availableCoolingMethods = GetAvailableCoolingMethods(graphChange.MotorSeries);
                SetCoolingMethodsInTransaction(motorPersistence, motor, availableCoolingMethods, coolingMethods);
            }

            if (MotorDimensioningSpecifications.IsAvailable_EnergyEfficiency(motorSolution, false))
            {
                // Efficiency is reset whenever any reset happens. It becomes the first default
                // class, e.g. defaults [X, Y] store X, or it is deleted when the series has no
                // defaults.
                var defaultEfficiency = _dimSpecDataProvider.GetDefaultEfficiencyClasses(graphChange.MotorSeries).ToList();
                EfficiencyClass? newEfficiency = null;
                if (defaultEfficiency.Any())
                {
                    newEfficiency = defaultEfficiency.First();
                }

                SetEfficiencyClassInTransaction(motorPersistence, motor, newEfficiency, efficiencyClassSelection);
            }

            if (MotorDimensioningSpecifications.IsAvailable_GearLubricant(graphChange.IsGearboxPortfolioEnabled,
                    graphChange.GearboxCategory))
            {
                var defaultGearLubricants = _dimSpecDataProvider.GetDefaultGearLubricants(graphChange.GearBoxSeries);
                // Casting to nullable makes FirstOrDefault yield null rather than the enum's zero
                // value when there is no default lubricant. The stored lubricant is then deleted.
                SetReGearLubricantsInTransaction(motorPersistence, motor, defaultGearLubricants.Select(x => (GearLubricant?)x).FirstOrDefault(), gearLubricant);
            }
        }

        /// <summary>
        /// Threads one flag through four checks. The windings, cooling and lubricant checks do
        /// nothing once the flag is false, so the first failure decides the result.
        /// </summary>
        private bool OldSelectionIsStillValid(MotorSolution motorSolution,
            PoleSpeedFrequencySelection? poleSpeedFrequencySelection, IReadOnlyList<int> motorSeries, StandardSupplySystem standardSupplySystem, WindingsSelection? windingsSelection, 
            IReadOnlyList<CoolingMethod> coolingMethods,
            IReadOnlyList<int> gearboxSeries, bool isGearboxPortfolioEnabled, GearboxCategory gearboxCategory, GearLubricant? gearLubricant)
        {
            bool oldSelectionIsStillValid = true;

            oldSelectionIsStillValid = OldPoleSpeedFrequencyStillValid(motorSolution, motorSeries, standardSupplySystem, poleSpeedFrequencySelection, oldSelectionIsStillValid);

            oldSelectionIsStillValid = OldWindingStillValid(motorSeries, standardSupplySystem, oldSelectionIsStillValid, poleSpeedFrequencySelection, motorSolution, windingsSelection);

            oldSelectionIsStillValid = OldCoolingMethodStillValid(motorSeries, oldSelectionIsStillValid, coolingMethods);

            oldSelectionIsStillValid = OldGearLubricantStillValid(gearboxSeries, oldSelectionIsStillValid,
                isGearboxPortfolioEnabled, gearboxCategory, gearLubricant);

            return oldSelectionIsStillValid;
        }

        private bool OldPoleSpeedFrequencyStillValid(MotorSolution motorSolution, 
            IReadOnlyList<int> motorSeries, StandardSupplySystem standardSupplySystem, PoleSpeedFrequencySelection? poleSpeedFrequencySelection, bool oldSelectionIsStillValid)
        {
            // When this spec is unavailable for the solution, any stored value passes. When it is
            // available, the stored value must be non-null and among the values allowed for the
            // new series and supply system.
            if (MotorDimensioningSpecifications.IsAvailable_PoleSpeedFrequency(motorSolution, false))
            {
                // Every enum value is offered as a candidate, and the provider returns the subset
                // valid for this series and supply system.
                var availablePoleSpeedFrequencySelection = _dimSpecDataProvider
                    .GetAvailablePolesSpeedFrequencies(motorSeries, standardSupplySystem, PoleSpeedFrequencySelectionEnumExtension.GetAllValues())
                    .ToList();
                if (poleSpeedFrequencySelection.HasValue)
                {
                    if (!availablePoleSpeedFrequencySelection.Contains(poleSpeedFrequencySelection.Value))
                    {
                        // old pole speed frequency selection is not supported by new device (e.g. device on axis has changed) -> get new default value
                        oldSelectionIsStillValid = false;
                    }
                }
                else
                {
                    // old pole speed frequency selection is not available in new device (e.g. device on axis has changed) -> we need new default values
                    oldSelectionIsStillValid = false;
                }
            }

            return oldSelectionIsStillValid;
        }

        private void UpdatePoleSpeedFrequencyWindingInTransaction(IMotorPersistence motorPersistence, SizerMotor motor, IReadOnlyList<int> motorSeries, StandardSupplySystem standardSupplySystem, MotorSolution motorSolution,
            PoleSpeedFrequencySelection? poleSpeedFrequencySelection, WindingsSelection? windingsSelection)
        {
            PoleSpeedFrequencySelection? newPoleSpeedFrequencySelection = null;
            if (MotorDimensioningSpecifications.IsAvailable_PoleSpeedFrequency(motorSolution, false))
            {
                // With no defaults the new value stays null, and the setter then deletes the
                // stored selection.
                var defaultPoleSpeedFrequency = _dimSpecDataProvider
                    .GetDefaultPolesSpeedFrequencies(motorSeries, standardSupplySystem).ToList();
                if (defaultPoleSpeedFrequency.Count > 0)
                {
                    newPoleSpeedFrequencySelection = defaultPoleSpeedFrequency.First();
                }

                SetPoleSpeedFrequencySelectionInTransaction(motorPersistence, motor, newPoleSpeedFrequencySelection, poleSpeedFrequencySelection);
            }

            if (MotorDimensioningSpecifications.IsAvailable_Windings(motorSolution, false))
            {
                WindingsSelection? newWindingsSelection = null;
                // Looks up the windings defaults with the frequency of the newly chosen pole
                // selection. If none was chosen, because the spec is unavailable or there are no
                // defaults, the int default 0 is passed.
                var defaultWindings =
                    _dimSpecDataProvider.GetDefaultWindings(motorSeries, standardSupplySystem, (int?)newPoleSpeedFrequencySelection?.GetMotorFrequencySelection() ?? default).ToList();
                if (defaultWindings.Count > 0)
                {
                    newWindingsSelection = defaultWindings.First();
                }

                SetWindingsSelectionInTransaction(motorPersistence, motor, newWindingsSelection, windingsSelection);
            }
        }

        private static void SetCoolingMethodsInTransaction(IMotorPersistence motorPersistence, SizerMotor motor,
            IReadOnlyList<CoolingMethod> newCoolingMethods, IReadOnlyList<CoolingMethod> currentCoolingMethods)
        {
            // An equal list means nothing to write. A non-empty new list is stored as a whole,
            // while a null or empty one deletes the stored methods.
            if (newCoolingMethods != null && newCoolingMethods.SequenceEqualSafe(currentCoolingMethods))
                return;

            if (newCoolingMethods != null && newCoolingMethods.Any())
            {
                motorPersistence.SetCoolingMethods(motor, newCoolingMethods.Select(x=>x.ToPersisted()).ToList());
            }
            else
            {
                motorPersistence.DeleteCoolingMethods(motor);
            }
        }

        private static void SetEfficiencyClassInTransaction(IMotorPersistence motorPersistence, SizerMotor motor, EfficiencyClass? newEfficiencyClassSelection, EfficiencyClass? efficiencyClassSelection)
		{
			// This is a nullable comparison, so an absent value that stays absent writes nothing.
			// The same rule holds in the other single-value setters.
			if (newEfficiencyClassSelection == efficiencyClassSelection)
                return;

            if (newEfficiencyClassSelection.HasValue)
            {
                motorPersistence.SetRequiredEnergyEfficiency(motor, newEfficiencyClassSelection.Value.ToPersisted());
            }
            else
            {
                motorPersistence.DeleteRequiredEnergyEfficiency(motor);
            }
        }
        
        /// <summary>
        /// Same write-on-change rule: a null default removes the stored lubricant instead of
        /// writing an empty value.
        /// </summary>
        private void SetReGearLubricantsInTransaction(IMotorPersistence motorPersistence, SizerMotor motor,
            GearLubricant? newGearLubricant, GearLubricant? gearLubricant)
        {
            if (newGearLubricant == gearLubricant)
                return;

            if (newGearLubricant.HasValue)
            {
                motorPersistence.SetRequiredGearLubricant(motor, newGearLubricant.Value.ToPersisted());
            }
            else
            {
                motorPersistence.DeleteRequiredGearLubricant(motor);
            }
        }

        private bool OldWindingStillValid(IReadOnlyList<int> motorSeries, StandardSupplySystem standardSupplySystem,
            bool oldSelectionIsStillValid, PoleSpeedFrequencySelection? poleSpeedFrequencySelection,
            MotorSolution motorSolution, WindingsSelection? windingsSelection)
        {
            if (oldSelectionIsStillValid && MotorDimensioningSpecifications.IsAvailable_Windings(motorSolution, false))
            {
                // Uses the frequency of the stored pole selection, or 0 if there is none, when
                // asking which windings the new series offers.
                var frequencySelection = (int?)poleSpeedFrequencySelection?.GetMotorFrequencySelection() ?? 0;
                var availableWindings = _dimSpecDataProvider.GetAvailableWindings(motorSeries, standardSupplySystem,
                        frequencySelection, WindingsSelectionEnumExtension.GetAllValues())
                    .ToList();
                if (windingsSelection.HasValue)
                {
                    if (!availableWindings.Contains(windingsSelection.Value))
                    {
                        // old windings selection is not supported by new device (e.g. device on axis has changed) -> get new default value
                        oldSelectionIsStillValid = false;
                    }
                }
                else
                {
                    // A missing windings value fails the check whenever the spec is available.
                    oldSelectionIsStillValid = false;
                }
            }

            return oldSelectionIsStillValid;
        }

        private bool OldCoolingMethodStillValid(IReadOnlyList<int> motorSeries, bool oldSelectionIsStillValid, IEnumerable<CoolingMethod> coolingMethodsSelection)
        {
            if (oldSelectionIsStillValid && MotorDimensioningSpecifications.IsAvailable_CoolingMethod(false))
            {
                var availableCoolingMethodsForDevice = GetAvailableCoolingMethods(motorSeries);

                // Both lists empty is valid and returns at once. If both are non-empty, every
                // selected method must be in the available set, e.g. selected [SelfVentilated]
                // against available [ForceVentilated] fails. If exactly one list is empty, the
                // check fails.
                if (!coolingMethodsSelection.Any() && !availableCoolingMethodsForDevice.Any())
                {
                    // no configured cooling method is equals to device that does not have cooling methods
                    return true;
                }
                else if (coolingMethodsSelection.Any() && availableCoolingMethodsForDevice.Any())
                {
                    foreach(var method in coolingMethodsSelection)
                    {
                        // some selected cooling methods are not supported by new device (e.g. device on axis has changed) -> get new default method which should be also supported
                        if (!availableCoolingMethodsForDevice.Contains(method))
                        {
                            oldSelectionIsStillValid = false;
                        }
                    }
                }
                else
                {
                    // individual cooling method selection is empty or device has no configurable cooling methods -> migration needed
                    oldSelectionIsStillValid = false;
                }
            }

            return oldSelectionIsStillValid;
        }

        private bool OldGearLubricantStillValid(IReadOnlyList<int> gearboxSeries, bool oldSelectionIsStillValid, bool isGearboxPortfolioEnabled, GearboxCategory gearboxCategory, GearLubricant? gearLubricantSelection)
        {
            if (oldSelectionIsStillValid && MotorDimensioningSpecifications.IsAvailable_GearLubricant(isGearboxPortfolioEnabled, gearboxCategory))
            {
				var availableGearLubricants = _dimSpecDataProvider.GetAvailableGearLubricants(gearboxSeries, GearLubricantEnumExtension.GetAllValues());
                // An empty available list fails the check even when a lubricant is stored, unlike
                // cooling, where both-empty passes. A null selection also fails.
                if (gearLubricantSelection.HasValue && availableGearLubricants.Any())
				{
                    if (!availableGearLubricants.Contains(gearLubricantSelection.Value))
					{
                        oldSelectionIsStillValid = false;
                    }
                }
                else
				{
					oldSelectionIsStillValid = false;
				}
            }

            return oldSelectionIsStillValid;
        }

        /// <summary>
        /// Filters a fixed candidate list through the provider and materializes the result into an
        /// array, so the cooling check can enumerate it several times and pass it on as the list to
        /// store.
        /// </summary>
        private IReadOnlyList<CoolingMethod> GetAvailableCoolingMethods(IReadOnlyList<int> motorSeries)
        {
            // UNKNOWN (unspecified) is part of the candidate list, so the provider can return it as an
            // available method.
            CoolingMethod[] allPossibleCoolingMethods = [
                CoolingMethod.UNKNOWN,
                CoolingMethod.ForceVentilated,
                CoolingMethod.SelfVentilated,
                CoolingMethod.WaterCooling,
                CoolingMethod.NaturalCooling,
                CoolingMethod.OpenCircuitVentilation
            ];
            return _dimSpecDataProvider
                .GetAvailableCoolingMethods(motorSeries, allPossibleCoolingMethods)
                .ToArray();
        }

        /// <summary>
        /// Writes only on change. Null clears the stored pole/speed/frequency selection, which is
        /// what happens when the series has no default.
        /// </summary>
        private static void SetPoleSpeedFrequencySelectionInTransaction(IMotorPersistence motorPersistence, SizerMotor motor, PoleSpeedFrequencySelection? newPoleSpeedFrequencySelection, PoleSpeedFrequencySelection? poleSpeedFrequencySelection)
        {
            if (newPoleSpeedFrequencySelection == poleSpeedFrequencySelection)
                return;

            if (newPoleSpeedFrequencySelection.HasValue)
            {
                motorPersistence.SetPoleSpeedFrequencySelection(motor, newPoleSpeedFrequencySelection.Value.ToPersisted());
            }
            else
            {
                motorPersistence.DeletePoleSpeedFrequencySelection(motor);
            }
        }

        /// <summary>
        /// Same write-on-change rule as the other setters. Null clears the stored windings
        /// selection.
        /// </summary>
        private static void SetWindingsSelectionInTransaction(IMotorPersistence motorPersistence, SizerMotor motor, WindingsSelection? newWindingsSelection, WindingsSelection? windingsSelection)
        {
            if (newWindingsSelection == windingsSelection)
                return;

            if (newWindingsSelection.HasValue)
            {
                motorPersistence.SetWindingsSelection(motor, newWindingsSelection.Value.ToPersisted());
            }
            else
            {
                motorPersistence.DeleteWindingsSelection(motor);
            }
        }
    }
}
