/*
 * Thermal parameters of a gearbox: a maximum gear temperature, loss coefficients, heat capacity,
 * three thermal conductances, surface, emission coefficient, mounting position and lubricant. The
 * row refers to its gearbox only through the text GearboxId and has no navigation property. Clone
 * builds a field-by-field copy.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class GearboxThermalParameterDb : IAutoGenerateId
    {
        // Database generated id
        public int Id { get; set; }

        // Foreign keys to other tables
        public string? GearboxId { get; set; }

        // Specific properties
        public double MaxGearTemperature { get; set; }
        public double? MaxSealSpeed { get; set; }
        /// <summary>
        /// LossCoefficientA to LossCoefficientD are plain doubles that default to 0, while
        /// LossCoefficientF and LossCoefficientG below are nullable, so code that reads those two
        /// must handle null.
        /// </summary>
        public double LossCoefficientA { get; set; }
        public double LossCoefficientB { get; set; }
        public double LossCoefficientC { get; set; }
        public double LossCoefficientD { get; set; }
        public double? LossCoefficientF { get; set; }
        public double? LossCoefficientG { get; set; }
        public double HeatCapacity { get; set; }
        public double ThermalConductanceToothingOutputFlange { get; set; }
        public double ThermalConductanceToothingInputFlange { get; set; }
        public double ThermalConductanceOutputFlange { get; set; }
        public double Surface { get; set; }
        public double EmissionCoefficient { get; set; }
        /// <summary>
        /// Nullable, so a row may give no mounting position.
        /// </summary>
        public int? MountingPosition { get; set; }
        public LubricantTypeDb? LubricantType { get; set; }

        /// <summary>
        /// Copies every one of the eighteen properties, including Id and GearboxId, so the copy
        /// points at the same gearbox. Changing a field on the copy leaves the source unchanged.
        /// </summary>
        public GearboxThermalParameterDb Clone()
        {
            return new GearboxThermalParameterDb
            {
                Id = Id,
                GearboxId = GearboxId,
                MaxGearTemperature = MaxGearTemperature,
                MaxSealSpeed = MaxSealSpeed,
                LossCoefficientA = LossCoefficientA,
                LossCoefficientB = LossCoefficientB,
                LossCoefficientC = LossCoefficientC,
                LossCoefficientD = LossCoefficientD,
                LossCoefficientF = LossCoefficientF,
                LossCoefficientG = LossCoefficientG,
                HeatCapacity = HeatCapacity,
                ThermalConductanceToothingOutputFlange = ThermalConductanceToothingOutputFlange,
                ThermalConductanceToothingInputFlange = ThermalConductanceToothingInputFlange,
                ThermalConductanceOutputFlange = ThermalConductanceOutputFlange,
                Surface = Surface,
                EmissionCoefficient = EmissionCoefficient,
                MountingPosition = MountingPosition,
                LubricantType = LubricantType
            };
        }
    }
}
