/*
 * Rated data for a motor-gearbox pair, identified in the row by motor order number, short options
 * and text GearboxId. It stores an optional FreqConvSeriesId, reference voltage, lubricant, rated
 * power, torque, speed and current, torque at speed 0, and stall current. The class holds no
 * navigation properties, so any link to other rows goes only through these values.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class MotorGearboxCombinationDataDb : IAutoGenerateId
    {
        // Database generated id
        public int Id { get; set; }

        // Specific properties
        public string? OrderNumber { get; set; }
        public string? ShortOptions { get; set; }

        // Foreign key to other tables
        public string? GearboxId { get; set; }
        /// <summary>
        /// The only optional key in this row; when it is null, the row is tied to no such series.
        /// </summary>
        public int? FreqConvSeriesId { get; set; }
        public double ReferenceVoltage { get; set; }
        public LubricantTypeDb? LubricantType { get; set; }
        /// <summary>
        /// The rated values from here to StallCurrent are plain doubles, so a value that was never
        /// set reads as 0 rather than null.
        /// </summary>
        public double RatedPower { get; set; }
        public double RatedTorqueM2 { get; set; }
        public double RatedSpeedN2 { get; set; }
        public double RatedCurrent { get; set; }
        public double TorqueAtSpeed0 { get; set; }
        public double StallCurrent { get; set; }

        /// <summary>
        /// Copies every property, including Id. Because the class holds no navigation properties,
        /// the copy is a separate object with the same values and shares no entity objects with the
        /// source.
        /// </summary>
        public MotorGearboxCombinationDataDb Clone()
        {
            return new MotorGearboxCombinationDataDb
            {
                Id = Id,
                OrderNumber = OrderNumber,
                ShortOptions = ShortOptions,
                GearboxId = GearboxId,
                FreqConvSeriesId = FreqConvSeriesId, 
                ReferenceVoltage = ReferenceVoltage,
                LubricantType = LubricantType,
                RatedPower = RatedPower,
                RatedTorqueM2 = RatedTorqueM2,
                RatedSpeedN2 = RatedSpeedN2,
                RatedCurrent = RatedCurrent,
                TorqueAtSpeed0 = TorqueAtSpeed0,
                StallCurrent = StallCurrent
            };
        }
    }
}
