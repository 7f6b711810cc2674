namespace Shared.Motor.ApplicationServices.LinearMotor.SS_FindLinearMotorByOrderNumber
{
    #region using

    //Shared namespaces
    using Shared.Common.DomainModel;
    using Shared.Common.DomainModel.Commons;
    using Shared.Common.DomainServices.Commons.UpdateArticle;
    using Shared.Motor.DomainServices.Interfaces;
    using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;

    #endregion using

    /// <summary>
    /// Input for linear CU specific Article update by order number service 
    /// </summary>
    public class FindLinearMotorByOrderNumberInput : EqualityComparerBase<FindLinearMotorByOrderNumberInput>, ICloneable<FindLinearMotorByOrderNumberInput>
    {
        #region Constructors

        /// <summary>
        /// Default ctor
        /// </summary>
        /// <param name="orderNumber">Order number value</param>
        /// <param name="portfolioAndDimSpecSettings">Portfolio and dimensioning settings</param>
        /// <param name="converterDataProvider">Motor/converter combination data provider</param>
        /// <param name="configInputBuilder">Project input builder</param>
        public FindLinearMotorByOrderNumberInput(string orderNumber, PortfolioAndDimSpecSettingsLinear portfolioAndDimSpecSettings, IConverterDataProvider converterDataProvider, IConfigInputBuilder configInputBuilder)
        {
            OrderNumber = orderNumber;
            PortfolioAndDimSpecSettings = portfolioAndDimSpecSettings;
            ConverterDataProvider = converterDataProvider;
            ConfigInputBuilder = configInputBuilder;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Order number value
        /// </summary>
        public string OrderNumber { get; }

        /// <summary>
        /// Input parameters from exclusively selection screen
        /// </summary>
        public PortfolioAndDimSpecSettingsLinear PortfolioAndDimSpecSettings { get; }


        /// <summary>
        /// Motor/converter combination data provider (optional)
        /// </summary>
        public IConverterDataProvider ConverterDataProvider { get; }
            
        /// <summary>
        /// Configuration input builder to drive article update calculation
        /// </summary>
        public IConfigInputBuilder ConfigInputBuilder { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Clone method
        /// </summary>
        public FindLinearMotorByOrderNumberInput Clone()
        {
            // The order number is a string, which is immutable, so it is shared rather than
            // copied. The other members are cloned, and each stays null when it was null.
            return new FindLinearMotorByOrderNumberInput(OrderNumber, 
                PortfolioAndDimSpecSettings?.Clone(), 
                ConverterDataProvider?.Clone(), ConfigInputBuilder?.Clone());
        }

        /// <summary>
        /// Equals method
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            if (!(obj is FindLinearMotorByOrderNumberInput o))
                return false;

            // Order numbers are compared with ordinal string equality, so the comparison is
            // case-sensitive.
            if (OrderNumber != o.OrderNumber)
                return false;
            if (!EqualityComparer<PortfolioAndDimSpecSettingsLinear>.Default.Equals(PortfolioAndDimSpecSettings, o.PortfolioAndDimSpecSettings))
                return false;
            // The converter data provider and the configuration builder are compared with their
            // own Equals. For interface types without an override, that means reference equality.
            if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, o.ConverterDataProvider))
                return false;
            if (!EqualityComparer<IConfigInputBuilder>.Default.Equals(ConfigInputBuilder, o.ConfigInputBuilder))
                return false;
            return true;
        }

        /// <summary>
        /// GetHashCode method
        /// </summary>
        public override int GetHashCode()
        {
            // The hash uses the same four members as Equals, which keeps equal inputs in the same
            // hash bucket.
            return HashCode.Combine(OrderNumber, PortfolioAndDimSpecSettings, ConverterDataProvider, ConfigInputBuilder);
        }

        #endregion Methods
    }
}
