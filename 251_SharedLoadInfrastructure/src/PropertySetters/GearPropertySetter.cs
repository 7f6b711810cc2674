/*
 * Converts gear data between the project form (lists of per-gear parameter values plus a list of
 * named units) and the domain Transmission, in both directions, and builds a default Transmission
 * from a mechanical system definition. GetTransmission rebuilds a Transmission from project lists,
 * and IsUpdateNeededForTransmission compares that rebuilt object with a stored one. The two
 * GetProject…FromTransmission methods map back to project lists. The GetTransmissionDefault
 * overloads fill element parameters from a loaded definition. All methods are static and keep no
 * state between calls.
 */
using Shared.Load.DomainModel.MechanicalSystems;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;
using Shared.Load.DomainModel.MechanicalSystems.Project;
using Siemens.Sizer.UnitHandling;

namespace Shared.Load.Infrastructure.PropertySetters
{
    public static class GearPropertySetter
    {
        /// <summary>
        /// Units are copied first by indexer assignment, so a repeated unit name overwrites the
        /// earlier entry and the last one wins. With null projectGears the result carries units but
        /// no elements; with null projectGearUnits it carries elements but no units.
        /// </summary>
        public static Transmission GetTransmission(List<ProjectGearParameterValues> projectGears, List<ProjectGearUnit> projectGearUnits)
        {
            Transmission transmission = new Transmission();
            projectGearUnits?.ForEach(x => transmission.Units[x.Name] = x.UnitId);

            if (projectGears == null)
            {
                return transmission;
            }

            foreach (var gear in projectGears)
            {
                List<TransmissionElementParameterValue> parameters = new List<TransmissionElementParameterValue>();
                // Each project parameter becomes one element parameter in the same order, with
                // SigDigits mapped onto SigDigit.
                foreach (var parameter in gear.Parameters)
                {
                    TransmissionElementParameterValue transmissionElementParameterValue = new TransmissionElementParameterValue()
                    {
                        Name = parameter.Name,
                        Value = parameter.Value,
                        SigDigit = parameter.SigDigits,
                        IsValid = parameter.IsValid
                    };
                    parameters.Add(transmissionElementParameterValue);
                }

                var transmissionElement = new TransmissionElement()
                {
                    GearType = gear.Type,
                    Name = gear.Name,
                    Index = gear.Index,
                    ParameterEntries = parameters
                };
                transmission.Elements.Add(transmissionElement);
            }

            return transmission;
        }

        /// <summary>
        /// Returns false when the stored transmission is null, has no elements or has no unit map,
        /// so nothing is reported for an empty stored state. Otherwise it rebuilds a Transmission
        /// from the project lists and returns true on the first difference it finds.
        /// </summary>
        public static bool IsUpdateNeededForTransmission(Transmission transmission, List<ProjectGearParameterValues> projectGears, List<ProjectGearUnit> projectGearUnits)
        {
            if (transmission?.Elements == null || transmission.Elements.Count == 0 || transmission.Units == null)
            {
                return false;
            }
            var transmissionFromProject = GetTransmission(projectGears, projectGearUnits);

            // To enable a possible skip validation by the Equals check first, which should be faster in general.
            if (!Equals(transmission, transmissionFromProject))
            {
                return true;
            }

            // UnitList comparison
            foreach (var unit in transmission.Units)
            {
                if (!transmissionFromProject.Units.TryGetValue(unit.Key, out var projectUnit) || projectUnit != unit.Value)

                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reverses GetTransmission for the elements. Each element keeps its position and becomes
        /// one project gear, with Type taken from GearType and SigDigits from SigDigit.
        /// </summary>
        public static List<ProjectGearParameterValues> GetProjectGearsFromTransmission(Transmission transmission)
        {
            List<ProjectGearParameterValues> projectGears = new List<ProjectGearParameterValues>();

            for (int i = 0; i < transmission.Elements.Count; i++)
            {
                ITransmissionElement iTransmissionElement = transmission.Elements[i];
                var projectGear = new ProjectGearParameterValues()
                {
                    Index = iTransmissionElement.Index,
                    Name = iTransmissionElement.Name,
                    Type = iTransmissionElement.GearType,
                    Parameters = new List<ProjectGearParameterValue>()
                };

                foreach (TransmissionElementParameterValue parameterValue in iTransmissionElement.ParameterEntries)
                {
                    projectGear.Parameters.Add(new ProjectGearParameterValue()
                    {
                        Name = parameterValue.Name,
                        Value = parameterValue.Value,
                        SigDigits = parameterValue.SigDigit,
                        IsValid = parameterValue.IsValid
                    });
                }
                projectGears.Add(projectGear);
            }
            return projectGears;
        }
        /// <summary>
        /// Produces one ProjectGearUnit per entry in the unit map, with the key as Name and the
        /// value as UnitId.
        /// </summary>
        public static List<ProjectGearUnit> GetProjectGearUnitsFromTransmission(Transmission transmission)
        {
            List<ProjectGearUnit> gearUnits = new List<ProjectGearUnit>();

            foreach (var unit in transmission.Units)
            {
                gearUnits.Add(new ProjectGearUnit()
                {
                    Name = unit.Key,
                    UnitId = unit.Value,
                });
            }
            return gearUnits;
        }

        /// <summary>
        /// The definition is looked up by device type id and mechanical system name, and the result
        /// is passed to the overload below.
        /// </summary>
        public static Transmission GetTransmissionDefault(string devicetypeId, IMechanicalSystemsLoader mechSysdataAdapter, string mechName)
        {
            var loadGearDefinition = mechSysdataAdapter.GetMechanicalSystemDefinition(devicetypeId, mechName);
            return GetTransmissionDefault(loadGearDefinition);
        }

        /// <summary>
        /// A null Gears list yields an empty Transmission. Otherwise there is one element per gear
        /// definition, keyed by the definition's Index.
        /// </summary>
        public static Transmission GetTransmissionDefault(MechanicalSystemDefinition mechSysDef)
        {
            Transmission transmission = new Transmission();

            if (mechSysDef.Gears == null)
            {
                return transmission;
            }

            foreach (GearDefinition gear in mechSysDef.Gears)
            {
                List<TransmissionElementParameterValue> parameters = new List<TransmissionElementParameterValue>();
                foreach (var parameter in gear.Parameters)
                {
                    // Default parameters carry a name, significant digits and IsValid = true, but
                    // no Value. Each parameter also records its default unit id on the
                    // transmission under the parameter name.
                    parameters.Add(new TransmissionElementParameterValue() { Name = parameter.Name, SigDigit = parameter.SignificantDigits, IsValid = true });
                    transmission.SetUnitIdForParameterName(parameter.Name, parameter.DefaultUnitId);
                }

                var transmissionElement = new TransmissionElement()
                {
                    GearType = TransmissionTypes.None, // default value
                    Name = null, // default value
                    Index = gear.Index,
                    ParameterEntries = parameters
                };
                transmission.Elements.Add(transmissionElement);
            }

            return transmission;
        }
    }
}
