namespace Siemens.Dalrilin.CPD.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface information of a station.
    /// </summary>
    public interface ICpdStation
    {
        /// <summary>
        /// Gets list of racks.
        /// </summary>
        IReadOnlyList<ICpdRack> Racks { get; }
    }
}
