/*
 * Converts a transmission between its domain object and its view model, in both directions. The
 * load path copies the unit strings and, for each element, four named parameter entries
 * ("GearRatio", "Eta_F", "FrictionTorque", "Inertia") into a gear view model. The save path builds
 * a new Transmission from the view model and writes the same four entries on each new element.
 * Both paths default significance to 3 digits, but a missing value loads with IsValid false and
 * saves with IsValid true.
 */
using System.Linq;
using Desktop.Common.UI.Frontend.ViewModels;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.UI.Frontend.MechanicalSystems
{
    public static class TransmissionConverter
    {
        public static TransmissionViewModel ConvertToTransmissionViewModel(ITransmission adapter, Transmission transmission, ISizerGlobalization globalization,IChangeObserver changeObserver)
        {
            // The view model is always built, even when transmission is null; units and gears are
            // filled only when there is at least one element.
            var transmissionViewModel = new TransmissionViewModel(adapter, transmission, globalization, changeObserver);
            if (transmission?.Elements != null && transmission.Elements.Count != 0)
            {
                // The unit lookups run only when there are elements, so an empty transmission
                // leaves the view model's default units in place.
                transmissionViewModel.MomentOfInertiaUnit = transmission.Units["Inertia"];
                transmissionViewModel.FrictionTorqueUnit = transmission.Units["FrictionTorque"];

                // Gears are assigned by position rather than added, so Gears must already be at
                // least as long as Elements.
                for (var i = 0; i < transmission.Elements.Count; i++)
                {
                    var gearViewModel = new GearViewModel {
                        Name = transmission.Elements[i].Name,
                        SelectedGearType = transmission.Elements[i].GearType
                    };

                    // FirstOrDefault takes the first entry with this name and ignores any later
                    // duplicates. A missing entry gives a null value, significance 3 and IsValid
                    // false, so the field shows as empty and invalid.
                    var inputOutputRatio = transmission.Elements[i].ParameterEntries.FirstOrDefault(a => a.Name == "GearRatio");
                    gearViewModel.InputOutputRatio = new NullablePinableDoubleViewModel(inputOutputRatio?.Value, true, false) {
                        Significance = inputOutputRatio?.SigDigit ?? (byte)3,
                        IsValid = inputOutputRatio?.IsValid ?? false    
                    };


                    var efficiency = transmission.Elements[i].ParameterEntries.FirstOrDefault(a => a.Name == "Eta_F");
                    gearViewModel.Efficiency = new NullablePinableDoubleViewModel(efficiency?.Value, true, false) {
                        Significance = efficiency?.SigDigit ?? (byte)3,
                        IsValid = efficiency?.IsValid ?? false
                    };

                    var frictionTorque = transmission.Elements[i].ParameterEntries.FirstOrDefault(a => a.Name == "FrictionTorque");
                    gearViewModel.FrictionTorque = new NullablePinableDoubleViewModel(frictionTorque?.Value, true, false) {
                        Significance = frictionTorque?.SigDigit ?? (byte)3,
                        IsValid = frictionTorque?.IsValid ?? false
                    };

                    var inertia = transmission.Elements[i].ParameterEntries.FirstOrDefault(a => a.Name == "Inertia");
                    gearViewModel.Inertia = new NullablePinableDoubleViewModel(inertia?.Value, true, false) {
                        Significance = inertia?.SigDigit ?? (byte)3,
                        IsValid = inertia?.IsValid ?? false                    
                    };

                    // Gear i in the view model matches element i in the domain object, which
                    // SaveTransmission relies on when it writes elements back in the same order.
                    transmissionViewModel.Gears[i] = gearViewModel;
                }
            }

            return transmissionViewModel;
        }

        /// <summary>
        /// Each call returns a new Transmission and only reads from source. Units are copied even
        /// when there are no gears.
        /// </summary>
        public static Transmission SaveTransmission(TransmissionViewModel source)
        {            
            Transmission transmission = new Transmission();
            transmission.Units["Inertia"] = source.MomentOfInertiaUnit;
            transmission.Units["FrictionTorque"] = source.FrictionTorqueUnit;

            if (source.Gears.Count > 0 ) {
                for (var i = 0; i < source.Gears.Count; i++) {
                    // The element is new, so each lookup below normally finds nothing. The
                    // add-then-reread step then creates the entry, and it also copes with an
                    // element that already has one.
                    ITransmissionElement element = new TransmissionElement();
                    element.Name = source.Gears[i].Name;                    
                    element.GearType = source.Gears[i].SelectedGearType;

                    var saveInputOutputRatio = source.Gears[i].InputOutputRatio;
                    // For example, if ParameterEntries starts empty, no "GearRatio" entry is
                    // found. One is added with only its name set, and the reread returns it so its
                    // value can be filled.
                    var inputOutputRatio = element.ParameterEntries.FirstOrDefault(p => p.Name == "GearRatio");
                    if (inputOutputRatio == null) {
                        element.ParameterEntries.Add(new TransmissionElementParameterValue { Name = "GearRatio" });
                        inputOutputRatio = element.ParameterEntries.FirstOrDefault(p => p.Name == "GearRatio");
                    }
                    inputOutputRatio.Value = saveInputOutputRatio?.Value;
                    inputOutputRatio.SigDigit = saveInputOutputRatio?.Significance ?? (byte)3;
                    // A gear with no ratio view model saves a null value, significance 3 and
                    // IsValid true, unlike the load path, which reads a missing entry as invalid.
                    inputOutputRatio.IsValid = saveInputOutputRatio?.IsValid ?? true;

                    var saveEfficiency = source.Gears[i].Efficiency;
                    var efficiency = element.ParameterEntries.FirstOrDefault(p => p.Name == "Eta_F");
                    if (efficiency == null) {
                        element.ParameterEntries.Add(new TransmissionElementParameterValue { Name = "Eta_F" });
                        efficiency = element.ParameterEntries.FirstOrDefault(p => p.Name == "Eta_F");
                    }
                    efficiency.Value = saveEfficiency?.Value;
                    efficiency.SigDigit = saveEfficiency?.Significance ?? (byte)3;
                    // Efficiency follows the same rule: with no view model it is saved as a null
                    // value that is marked valid.
                    efficiency.IsValid = saveEfficiency?.IsValid ?? true;

                    var saveFrictionTorque = source.Gears[i].FrictionTorque;
                    var frictionTorque = element.ParameterEntries.FirstOrDefault(p => p.Name == "FrictionTorque");
                    if (frictionTorque == null) {
                        element.ParameterEntries.Add(new TransmissionElementParameterValue { Name = "FrictionTorque" });
                        frictionTorque = element.ParameterEntries.FirstOrDefault(p => p.Name == "FrictionTorque");
                    }
                    frictionTorque.Value = saveFrictionTorque?.Value;
                    frictionTorque.SigDigit = saveFrictionTorque?.Significance ?? (byte)3;
                    // Friction torque follows the same rule; its unit travels separately in
                    // Units["FrictionTorque"].
                    frictionTorque.IsValid = saveFrictionTorque?.IsValid ?? true;

                    var saveInertia = source.Gears[i].Inertia;
                    var inertia = element.ParameterEntries.FirstOrDefault(p => p.Name == "Inertia");
                    if (inertia == null) {
                        element.ParameterEntries.Add(new TransmissionElementParameterValue { Name = "Inertia" });
                        inertia = element.ParameterEntries.FirstOrDefault(p => p.Name == "Inertia");
                    }
                    inertia.Value = saveInertia?.Value;
                    inertia.SigDigit = saveInertia?.Significance ?? (byte)3;
                    // Inertia follows the same rule; its unit travels separately in
                    // Units["Inertia"].
                    inertia.IsValid = saveInertia?.IsValid ?? true;

                    // Elements are added in gear order, so loading them back puts each gear at the
                    // same index.
                    transmission.Elements.Add(element);                    
                }
            }

            return transmission;
        }
    }
}
