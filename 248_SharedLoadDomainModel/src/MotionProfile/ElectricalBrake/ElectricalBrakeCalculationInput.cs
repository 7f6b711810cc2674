/*
 * Bundles, with no logic of its own, the seven objects an electrical brake calculation takes:
 * braking ramp data, mechanical parameters, mechanical selector data, the mechanical system
 * definition, the motion profile, the transmission and the load distribution. Either create it
 * empty and set the properties one by one, or pass all seven to the full constructor.
 */
using System.Collections.Generic;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.Transmissions;

namespace Shared.Load.DomainModel.MotionProfile.ElectricalBrake
{
    public class ElectricalBrakeCalculationInput
    {
        /// <summary>
        /// Leaves every property at null until it is set.
        /// </summary>
        public ElectricalBrakeCalculationInput()
        {
            // Nothing to do
        }
        
        /// <summary>
        /// Stores each argument as given, without null checks; the list and dictionary are kept by
        /// reference, so later changes made by the caller show through here.
        /// </summary>
        public ElectricalBrakeCalculationInput(ElectricalBrakingRampData brakingRampData, List<ParameterValue> mechanicalParameters, Dictionary<string, string> mechanicalSelectorData, MechanicalSystemDefinition mechanicalSystemDefinition, MotionProfile motionProfile, Transmission transmission, LoadDistribution loadDistribution)
        {
            BrakingRampData = brakingRampData;
            MechanicalParameters = mechanicalParameters;
            MechanicalSelectorData = mechanicalSelectorData;
            MechanicalSystemDefinition = mechanicalSystemDefinition;
            MotionProfile = motionProfile;
            Transmission = transmission;
            LoadDistribution = loadDistribution;
        }
        
        public ElectricalBrakingRampData BrakingRampData { get; set; }

        public MechanicalSystemDefinition MechanicalSystemDefinition { get; set; }

        public Dictionary<string, string> MechanicalSelectorData { get; set; }

        public List<ParameterValue> MechanicalParameters { get; set; }

        public MotionProfile MotionProfile { get; set; }

        public Transmission Transmission { get; set; }

        public LoadDistribution LoadDistribution { get; set; }
    }
}
