namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// The Series filter type.
    /// </summary>
    public enum SeriesFilterType
    {
        /// <summary>The filter by motor series.</summary>
        FilterByMotorSeries,

        /// <summary>The filter by freq conv series.</summary>
        FilterByFreqConvSeries,

        /// <summary>
        /// The filter by gearbox series.
        /// </summary>
        FilterByGearboxSeries
    }
}
