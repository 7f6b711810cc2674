/*
 * Describes one technical structure entry by its Type, key, id and indentation, with nested
 * entries in SubStructure and Remarks typed by this same interface, forming a tree.
 */
using System.Collections.Generic;

namespace Cyravex.Business.ValueObjects
{
    public interface ITechnicalStructureObject
    {
        public IEnumerable<string> NumericRangeItems { get; }
        public ICollection<ITechnicalStructureObject> Remarks { get; }
        public string Id { get; }
        public int Indentation { get; }
        public string StructureKey { get; }
        public TechnicalStructureTypes Type { get; }
        public ICollection<ITechnicalStructureObject> SubStructure { get; }
        public byte? UsageBinary { get; }
    }
}
