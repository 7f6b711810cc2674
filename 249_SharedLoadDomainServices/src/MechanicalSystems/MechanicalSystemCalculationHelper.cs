/*
 * Static helpers that prepare and inspect mechanical-system parameter lists: ordering values by a
 * definition, building the motor-inertia value for a load cycle, and testing a rotary model for
 * sinusoidal torque.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.LoadCycle.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Siemens.Sizer.Significance;

namespace Shared.Load.DomainServices.MechanicalSystems
{
    public static class MechanicalSystemCalculationHelper
    {
        /// <summary>
        /// Returns values in the order the definition lists its parameters. Values whose name
        /// matches no definition are dropped, definitions with no value are skipped, and for
        /// duplicate names the first value wins. The definition must be non-null, and a null value
        /// Name met during the search throws.
        /// </summary>
        public static IList<ParameterValue> SortParametersByDefinition(IList<ParameterValue> parameters,
            MechanicalSystemDefinition mechanicalSystemDefinition)
        {
            var retVal = new List<ParameterValue>();
            if (mechanicalSystemDefinition.Parameters == null)
            {
                return retVal;
            }

            foreach (var paramDefinition in mechanicalSystemDefinition.Parameters)
            {
                var param = parameters.FirstOrDefault(x => x.Name.Equals(paramDefinition.Name));
                if (param != null)
                {
                    retVal.Add(param);
                }
            }

            return retVal;
        }

        public static IList<ParameterValue> GetParametersForLoadCycle(LoadCycleData loadCycleData,
            MechanicalSystemDefinition mechanicalSystemDefinition)
        {
            var retVal = new List<ParameterValue>();
            // The result is empty unless the definition has an InertiaMotor parameter. In that
            // case the single value is the load's motor-side additional inertia, or 0.0 when no
            // load cycle data is given.
            var inertiaMotorParameterDefinition = mechanicalSystemDefinition?.Parameters?.FirstOrDefault(p => p.Name == "InertiaMotor");

            if (inertiaMotorParameterDefinition!=null)
            {
                retVal.Add(
                new ParameterValue
                {
                    SigDigit = 7,
                    Value = loadCycleData?.Load.AdditionalInertiaMotorSide ?? 0.0,
                    Name = inertiaMotorParameterDefinition.Name
                });
            }

            return retVal;
        }

        /// <summary>
        /// Returns true only for a rotary model whose TiltingAngle, TotalMass and
        /// CenterOfMassPolarDistance values are all present and non-zero. For example, a tilting
        /// angle of 15 with TotalMass 0 gives false, as does any missing or null value.
        /// </summary>
        public static bool IsTorqueSinusoidal(ModelType modelType, IList<ParameterValue> mechanicalParameters)
        {
            if (modelType == ModelType.RotaryModel && mechanicalParameters != null)
            {
                if (mechanicalParameters.Any(x => x.Name == "TiltingAngle" && x.Value.HasValue && !Compare.Double.IsEqual(x.Value.Value, 0.0)))
                {
                    if (mechanicalParameters.Any(x => x.Name == "TotalMass" && x.Value.HasValue && !Compare.Double.IsEqual(x.Value.Value, 0.0)))
                    {
                        return mechanicalParameters.Any(x => x.Name == "CenterOfMassPolarDistance" && x.Value.HasValue && !Compare.Double.IsEqual(x.Value.Value, 0.0));
                    }
                }
            }

            return false;
        }
    }
}
