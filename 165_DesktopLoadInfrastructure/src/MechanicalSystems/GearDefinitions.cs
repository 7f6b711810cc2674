/*
 * Supplies two gear definitions built with the same fluent builder and the same four parameter
 * definitions, differing only in index (0 and 1) and name. Both are expression-bodied properties,
 * so each read runs the builder again and returns a new GearDefinition.
 */
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.Infrastructure.MechanicalSystems.Constants;

namespace Desktop.Load.Infrastructure.MechanicalSystems
{
    static class GearDefinitions
    {
        public static GearDefinition Gear1 =>
            new GearDefinitionBuilder()
                .WithIndex(0)
                .WithName("Name1")
                .WithParameters(new() { ParameterDefinitionConstants.GearRatio, ParameterDefinitionConstants.Eta_F, ParameterDefinitionConstants.FrictionTorque_Gear, ParameterDefinitionConstants.Inertia_Gear })
                .Build();

        /// <summary>
        /// Index 1, with parameters in the same order as Gear1.
        /// </summary>
        public static GearDefinition Gear2 =>
            new GearDefinitionBuilder()
                .WithIndex(1)
                .WithName("Name2")
                .WithParameters(new() { ParameterDefinitionConstants.GearRatio, ParameterDefinitionConstants.Eta_F, ParameterDefinitionConstants.FrictionTorque_Gear, ParameterDefinitionConstants.Inertia_Gear })
                .Build();
    }
}
