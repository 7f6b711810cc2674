/*
 * Links a motor order number and short options to a mechanical brake, using both a text id and an
 * integer key, and marks whether that brake is the default.
 */
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class MotorBrakeCombinationDb : IAutoGenerateId
    {
        // Database generated id
        public int Id { get; set; }

        // Specific properties
        public string? OrderNumber { get; set; }
        public string? ShortOptions { get; set; }    
       public string? BrakeId { get; set; }
        public int BrakeFKey { get; set; }
        public MechanicalBrakeDb? Brake { get; set; }

       public bool IsDefaultBrake { get; set; }

        /// <summary>
        /// Shallow copy: the clone keeps Id and BrakeFKey and shares the same Brake object, so any
        /// edit to that brake shows on both rows.
        /// </summary>
        public MotorBrakeCombinationDb Clone()     {
            return new MotorBrakeCombinationDb
            {
                Id = Id,
                OrderNumber = OrderNumber,
                ShortOptions = ShortOptions,
                BrakeId = BrakeId,
                BrakeFKey = BrakeFKey,
                Brake = Brake,
                IsDefaultBrake = IsDefaultBrake,
            };
        }
    }
}
