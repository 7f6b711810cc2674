/*
 * Exposes the rotary summary of a mechanical system (centre of mass polar distance and angle,
 * total mass and total inertia) as NumericInputValue properties for editing, and writes object
 * editor data, parameters and units back. ReadData fills the properties from the stored parameter
 * list and the unit dictionary, and Initialize calls it once. When ReadData returns false, or a
 * name is absent, the affected properties keep their previous values, which are null before the
 * first successful read.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Load.UI.Backend.MechanicalSystems
{
    public class ObjectsSummaryController : IController
    {
        private readonly IMechanicalSystem _mechanicalSystem;

        public NumericInputValue Distance { get; private set; }

        public NumericInputValue Angle { get; private set; }

        public NumericInputValue Mass { get; private set; }

        public NumericInputValue Inertia { get; private set; }

        public ObjectsSummaryController(IMechanicalSystem mechanicalSystem)
        {
            _mechanicalSystem = mechanicalSystem;
        }

        public void Initialize()
        {
            ReadData();
        }

        public void Deinitialize()
        {
        }

        public bool ReadData()
        {
            // Both success flags are ignored; a null or empty list is caught by the check below.
            _mechanicalSystem.TryGetParameterValues(out List<ParameterValue> dataList);
            _mechanicalSystem.TryGetUnitValues(out Dictionary<string, UnitId> uniIds);
            // For example, a list containing only unrelated names returns false and leaves all
            // four properties unchanged.
            if (dataList == null || dataList.Count == 0 || !DataHasAnyRotaryParameters(dataList))
            {
                return false;
            }

            foreach (ParameterValue item in dataList)
            {
                switch (item.Name)
                {
                    case "CenterOfMassPolarDistance":
                        // The unit dictionary is indexed directly, so each of the four names
                        // present in the list needs a unit entry, or a KeyNotFoundException is
                        // thrown.
                        Distance = CreateInputValue(item, uniIds[item.Name], UnitGroupId.Distance);
                        break;
                    case "CenterOfMassPolarAngle":
                        Angle = CreateInputValue(item, uniIds[item.Name], UnitGroupId.Angle);
                        break;
                    case "TotalMass":
                        Mass = CreateInputValue(item, uniIds[item.Name], UnitGroupId.Mass);
                        break;
                    case "TotalInertia":
                        Inertia = CreateInputValue(item, uniIds[item.Name], UnitGroupId.Inertia);
                        break;
                    // Parameters with other names are left out of the summary.
                    default:
                        break;
                }
            }

            return true;
        }

        public void SaveObjectEditorData(IList<ObjectData> objects, ObjectEditorUnits units, IList<ParameterValue> parameters)
        {
            _mechanicalSystem.SetObjectEditorData(parameters, objects, units);
        }

        public void SaveParameters(IList<ParameterValue> parameters)
        {
            // The currently stored objects and units are passed back unchanged, so that only the
            // parameters are replaced. Both success flags are ignored.
            _mechanicalSystem.TryGetObjectEditorData(out var objectData);
            _mechanicalSystem.TryGetObjectEditorUnits(out var objectEditorUnits);
            _mechanicalSystem.SetObjectEditorData(parameters, objectData, objectEditorUnits);
        }

        public void SaveUnit(string parameterName, UnitId unitId)
        {
            _mechanicalSystem.SetUnitValue(parameterName, unitId);
        }

        private bool DataHasAnyRotaryParameters(IList<ParameterValue> dataList)
        {
            // True as soon as at least one of the four summary names appears.
            return dataList.Any(data => data.Name == "CenterOfMassPolarDistance" ||
                                   data.Name == "CenterOfMassPolarAngle" ||
                                   data.Name == "TotalMass" ||
                                   data.Name == "TotalInertia");
        }

        private NumericInputValue CreateInputValue(ParameterValue parameter, UnitId unitId, UnitGroupId unitGroupId)
        {
            if (parameter.Value != null)
            {
                // The nullable value is cast to double and paired with the parameter's significant
                // digits.
                return new(new SZDouble((double)parameter.Value, parameter.SigDigit), unitId, unitGroupId, null, null, false);
            }

            // A parameter without a value still gives an input value that carries its unit and
            // unit group.
            return new(null, unitId, unitGroupId, null, null, false);
        }
    }
}
