namespace Shared.Converter.DomainModel.MotorModule
{
    using Siemens.Sizer.Significance;

    /// <summary>
    /// Compared by value: two instances are equal only when every property is equal, with SZDouble
    /// values compared by that type's own equality. All properties are init-only, so changes need a
    /// `with` copy; the three dimensions may be null.
    /// </summary>
    public record VoltageProtectionModuleData
    {
        /// <summary>
        /// Module order number
        /// </summary>
        public string OrderNumber { get; init; }

        /// <summary>
        /// Module unique short options code (#identification code)
        /// </summary>
        public string ShortOptions { get; init; }

        /// <summary>
        /// Module series name
        /// </summary>
        public string SeriesName { get; init; }

        /// <summary>
        /// Internal module name
        /// </summary>
        public string Name { get; init; }

        /// <summary>
        /// Module description
        /// </summary>
        public string Description { get; init; }

        /// <summary>
        /// Module rated current value
        /// </summary>
        public SZDouble RatedCurrent { get; init; }

        /// <summary>
        /// Width size
        /// </summary>
        public SZDouble? Width { get; init; }

        /// <summary>
        /// Height size
        /// </summary>
        public SZDouble? Height { get; init; }

        /// <summary>
        /// Depth size
        /// </summary>
        public SZDouble? Depth { get; init; }
    }
}
