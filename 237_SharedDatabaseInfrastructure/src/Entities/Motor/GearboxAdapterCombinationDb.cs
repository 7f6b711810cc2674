/*
 * Links one gearbox adapter to a gearbox, with a TorqueM1 value. Each side is stored three ways:
 * as a text id, as an integer key and as a navigation property. Clone gives a shallow copy of the
 * row.
 */
using Shared.Database.Infrastructure.Entities.Common;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class GearboxAdapterCombinationDb : IAutoGenerateId
    {
        public int Id { get; set; }
        public string? AdapterId { get; set; }

        /// <summary>
        /// This key is a non-nullable int, so every combination carries an adapter key, while
        /// GearboxFKey below may be null.
        /// </summary>
        public int AdapterFKey { get; set; }
        public GearboxAdapterDb? Adapter { get; set; }
        public string? GearboxId { get; set; }

        public int? GearboxFKey { get; set; }

        public GearboxDb? Gearbox { get; set; }
        public double? TorqueM1 { get; set; }

        /// <summary>
        /// The copy keeps Id and both keys and shares the same Adapter and Gearbox objects, so it
        /// points at the same rows as the source.
        /// </summary>
        public GearboxAdapterCombinationDb Clone()
        {
            return new GearboxAdapterCombinationDb
            {
                Id = Id,
                AdapterId = AdapterId,
                AdapterFKey = AdapterFKey,
                Adapter = Adapter,
                GearboxId = GearboxId,
                GearboxFKey = GearboxFKey,
                Gearbox = Gearbox,
                TorqueM1 = TorqueM1
            };
        }
    }
}
