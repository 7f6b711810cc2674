/*
 * Plain settable data holders that describe a station as racks of slots; no list is copied or
 * checked for null.
 */
using System.Collections.Generic;

namespace Siemens.Dalrilin.CPD.Common
{
    public class CpdStation : ICpdStation
    {
        /// <inheritdoc />
        public IReadOnlyList<ICpdRack> Racks { get; set; }
    }

    public class CpdRack : ICpdRack
    {
        /// <inheritdoc />
        public int RackNumber { get; set; }
        
        /// <inheritdoc />
        public string RackMlfb { get; set; }

        /// <inheritdoc />
        public IReadOnlyList<ICpdSlot> Slots { get; set; }
    }

    /// <summary>
    /// IsEmpty is computed on each read. It is true only when ModuleMlfb is null or empty and the
    /// accessory list also reports empty, so a slot holding only accessories is not empty.
    /// </summary>
    public class CpdSlot : ICpdSlot
    {
        /// <inheritdoc />
        public string SlotName { get; set; }

        /// <inheritdoc />
        public int PositionNumber { get; set; }

        /// <inheritdoc />
        public bool IsEmpty => string.IsNullOrEmpty(ModuleMlfb) && AccessorieMlfbs.IsNullOrEmpty();

        /// <inheritdoc />
        public string ModuleMlfb { get; set; }

        /// <inheritdoc />
        public IReadOnlyList<string> AccessorieMlfbs { get; set; }
    }
}
