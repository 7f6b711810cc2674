using System;

namespace Shared.Common.DomainModel.Commons.DriveCliq.Dto
{
    /// <summary>
    /// Item of DC line
    /// </summary>
    public sealed record DcLinkItemForDQ : ICloneable<DcLinkItemForDQ>
    {
        /// <summary>
        /// Unique id
        /// </summary>
        public string Id { get; init; }
        /// <summary>
        /// Item row index in master(slave) DriveCliq line
        /// </summary>
        public int RowIndex { get; init; }
        /// <summary>
        /// Item column index in master(slave) DriveCliq line
        /// </summary>
        public int ColIndex { get; init; }
        /// <summary>
        /// Item width (Unit "mm"). The width of module when item is terminal module. The width of TM +(power side)-(power side) terminal when item is TM support busbar.
        /// </summary>
        public double? Width { get; init; }

        /// <summary>
        /// A with copy is enough because every member is a string or a value type. Equality is the
        /// record's synthesized one, so Width is compared exactly.
        /// </summary>
        DcLinkItemForDQ ICloneable<DcLinkItemForDQ>.Clone() => this with { };
    }

    /// <summary>
    /// Terminal module of DC line for DQ
    /// </summary>
    public sealed record TerminalModuleForDQ
    {
        /// <summary>
        /// Unique id
        /// </summary>
        public string Id { get; init; }
        /// <summary>
        /// Terminal module width (Unit "mm")
        /// </summary>
        public double? Width { get; init; }
    }
}
