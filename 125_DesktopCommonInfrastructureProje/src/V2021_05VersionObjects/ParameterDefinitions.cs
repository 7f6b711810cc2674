/*
 * Supplies a single mechanical parameter definition, the number of wheels, built with the fluent
 * parameter definition builder.
 */
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2021_05VersionObjects
{
    public static class ParameterDefinitions
    {
        /// <summary>
        /// Builds a new definition on every access. It is an optional integer between 2 and 999999,
        /// defaults to 4, and is shown with no decimal places through the "F0" format.
        /// </summary>
        public static ParameterDefinition NumberOfWheels =>
            new ParameterDefinitionBuilder()
                .WithName(nameof(NumberOfWheels))
                .WithGroup("ID_Mechanics")
                .WithDisplayName("ID_Mechanics_NumberOfWheels_TravellingTrolley")
                .WithUnitSymbol("N")
                .WithUnitSymbolScripted("wheel")
                .WithDisplayFormat("F0")
                .WithMinValue(2)
                .WithMaxValue(999999)
                .WithDefaultValue(4)
                .WithIsOptional(true)
                .WithIsInteger(true)
                .Build();
    }
}
