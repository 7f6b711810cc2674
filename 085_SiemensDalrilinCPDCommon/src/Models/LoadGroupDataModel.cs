/*
 * Immutable snapshot of one load group: its number, station device, slots, next free slot and
 * extensibility, all set once by the constructor.
 */
namespace Siemens.Dalrilin.CPD.Common.Models
{
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Plugin;

    public class LoadGroupDataModel
    {
        public int LoadGroupNumber { get; }

        public IReadOnlyDevice StationDevice { get; }

        public IReadOnlyList<IReadOnlySlot> Slots { get; }

        public IReadOnlySlot NextAvailableSlot { get; }

        public bool IsExtensible { get; }

        public LoadGroupDataModel(int loadGroupNumber, IReadOnlyDevice stationDevice, IReadOnlyList<IReadOnlySlot> slots, IReadOnlySlot nextAvailableSlot, bool isExtensible)
        {
            LoadGroupNumber = loadGroupNumber;
            StationDevice = stationDevice;
            Slots = slots;
            NextAvailableSlot = nextAvailableSlot;
            IsExtensible = isExtensible;
        }

        /// <summary>
        /// Shows the first and last slot names, e.g. group 2 with slots named 5 to 8 gives "Load
        /// group 2 (Slot 5-8)"; null or empty Slots leaves both names blank.
        /// </summary>
        public override string ToString()
        {
            var nameFirst = Slots?.FirstOrDefault()?.GetName();
            var nameLast = Slots?.LastOrDefault()?.GetName();
            return $"Load group {LoadGroupNumber} (Slot {nameFirst}-{nameLast})";
        }
    }
}
