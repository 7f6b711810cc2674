namespace Shared.Converter.DomainModel.LineModule
{
    using Siemens.Sizer.Significance;

    /// <summary>
    /// Compared by value across all properties, Quantity included. Quantity alone has a public
    /// setter, so setting it changes Equals and GetHashCode, and an instance already in a hash set
    /// or dictionary may then not be found.
    /// </summary>
    public record ActiveInterfaceModuleData
    {
        /// <summary>
        /// Module quantity
        /// </summary>
        public int Quantity { get; set; }

        /// <summary>
        /// Module order number
        /// </summary>
        public string OrderNumber { get; init; }

        /// <summary>
        /// Module unique short options code (#identification code)
        /// </summary>
        public string ShortOptions { get; init; }

        /// <summary>
        /// Module description
        /// </summary>
        public string Description { get; init; }

        /// <summary>
        /// Module short description
        /// </summary>
        public string ShortDescription { get; init; }

        /// <summary>
        /// Module internal 24 V current consumption value
        /// </summary>
        public SZDouble? ElectronicsCurrentConsumption24V { get; init; }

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

        /// <summary>
        /// P Rated value
        /// </summary>
        public SZDouble? PRated { get; init; }
    }
}
