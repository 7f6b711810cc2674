using System.ComponentModel.DataAnnotations;
using System.Resources;

namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// Extension class for the enumeration <see cref="CombiSlotType"/>.
    /// </summary>
    public static class CombiSlotTypeExtensions
    {
        /// <summary>
        /// Determines if the type is internal, this means spindle or feed.
        /// </summary>
        public static bool IsInternal(this CombiSlotType slotType)
        {
            // Internal means the spindle plus every feed type, so it must accept every value
            // IsFeed accepts.
            return slotType is CombiSlotType.Spindle or CombiSlotType.Feed1 or CombiSlotType.Feed2 or CombiSlotType.Feed3;
        }

        /// <summary>
        /// Determines if the type is a feed slot.
        /// </summary>
        public static bool IsFeed(this CombiSlotType slotType)
        {
            // A new feed type has to be added both here and in IsInternal.
            return slotType is CombiSlotType.Feed1 or CombiSlotType.Feed2 or CombiSlotType.Feed3;
        }

        /// <summary>
        /// Determines if a slot can be used as <see cref="CombiSlotUsage.Expansion_Encoder"/> or <see cref="CombiSlotUsage.Expansion_Infeed"/>.
        /// </summary>
        public static bool IsExpansion(this CombiSlotType slotType)
        {
            // Only these two slot types count as expansion slots.
            return slotType is CombiSlotType.Expansion1 or CombiSlotType.Expansion2;
        }
    }
}
