/*
 * Reads and writes the general inertia calculator rows and units for one named parameter of a
 * mechanical system. It registers for no notifications, so Initialize and Deinitialize do nothing,
 * and every read goes straight to the mechanical system.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor;
using Shared.Load.Infrastructure.Adapter.Interfaces;

namespace Desktop.Load.UI.Backend.MechanicalSystems
{
    public class GeneralInertiaEditorContoller : IController
    {
        private readonly IMechanicalSystem _mechanicalSystem;
        private readonly string _parameterName;

        public GeneralInertiaEditorContoller(IMechanicalSystem mechanicalSystem, string parameterName)
        {
            _mechanicalSystem = mechanicalSystem;
            _parameterName = parameterName;
        }

        public void Deinitialize()
        {
        }

        public void Initialize()
        {
        }

        public IList<GeneralInertiaData> GetGeneralInertiaData()
        {
            // The success flag is ignored, so the caller gets whatever the out argument was set to
            // and must handle an empty or null result.
            _mechanicalSystem.TryGetInertiaCalculatorData(_parameterName, out IList<GeneralInertiaData> generalInertiaData);
            return generalInertiaData;
        }

        public GeneralInertiaEditorUnits GetGeneralInertiaEditorUnits()
        {
            if (!_mechanicalSystem.TryGetInertiaCalculatorUnits(_parameterName, out GeneralInertiaEditorUnits units))
            {
                // Falls back to default units when none are stored for this parameter, so callers
                // always get an instance.
                units = new GeneralInertiaEditorUnits();
            }

            return units;
        }

        public void Save(IList<GeneralInertiaData> data, GeneralInertiaEditorUnits units, Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ParameterValue sumInertia)
        {
            // The rows, their units and the summed inertia are stored in a single call.
            _mechanicalSystem.SetInertiaCalculatorData(data, units, sumInertia);
        }
    }
}
