/*
 * Ties a motor order number and short options to a gearbox and an adapter, together with a
 * connection type and a default-adapter flag. Each of the two ends is stored as a text id, an
 * optional integer key and a navigation property.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class MotorGearboxAdapterCombinationDb : IAutoGenerateId
    {
        // Database generated id  
        public int Id { get; set; }

        public string? OrderNumber { get; set; }
        public string? ShortOptions { get; set; }

        // Foreign key to other tables
        public string? GearboxId { get; set; }
        /// <summary>
        /// Nullable, so a row may exist without a gearbox key; the adapter key below is nullable
        /// too.
        /// </summary>
        public int? GearboxFKey { get; set; }
        public GearboxDb? Gearbox { get; set; }
        public string? AdapterId { get; set; }

        public int? AdapterFKey { get; set; }
        public GearboxAdapterDb? Adapter { get; set; }
        public GearboxConnectionTypeDb ConnectionType { get; set; }
        /// <summary>
        /// Nullable flag, so a row can leave the default-adapter choice unset as well as true or
        /// false.
        /// </summary>
        public bool? IsDefaultAdapter { get; set; }

        /// <summary>
        /// Shallow copy: Id and both keys are kept, and the Gearbox and Adapter objects are shared
        /// with the source, so the copy points at the same rows.
        /// </summary>
        public MotorGearboxAdapterCombinationDb Clone()
        {
            return new MotorGearboxAdapterCombinationDb
            {
                Id = Id,
                OrderNumber = OrderNumber,
                ShortOptions = ShortOptions,
                GearboxId = GearboxId,
                GearboxFKey = GearboxFKey,
                Gearbox = Gearbox,
                AdapterId = AdapterId,
                AdapterFKey = AdapterFKey,
                Adapter = Adapter,
                ConnectionType = ConnectionType,
                IsDefaultAdapter = IsDefaultAdapter,
            };
        }
    }
}
