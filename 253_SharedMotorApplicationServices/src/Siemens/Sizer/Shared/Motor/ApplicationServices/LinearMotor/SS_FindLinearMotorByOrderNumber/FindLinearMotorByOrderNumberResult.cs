namespace Shared.Motor.ApplicationServices.LinearMotor.SS_FindLinearMotorByOrderNumber
{
    #region using

    using Shared.Common.DomainModel;
    using Shared.Common.DomainModel.Commons;
    using Shared.Motor.DomainModel.LinearMotor;
    using Siemens.Sizer.ConfigurationEngineInterface;

    #endregion using

    /// <summary>
    /// Result type for linear motor specific article update by order number services
    /// </summary>
    public class FindLinearMotorByOrderNumberResult : EqualityComparerBase<FindLinearMotorByOrderNumberResult>, ICloneable<FindLinearMotorByOrderNumberResult>
    {
        #region Constructors

        /// <summary>
        /// Default ctor
        /// </summary>
        public FindLinearMotorByOrderNumberResult(LinearMotorBaseTypeData motorData, IConfiguration configuration, bool isInputValid, bool isAlternativeProduct)
        {
            LinearMotorBaseTypeData = motorData;
            Configuration = configuration;
            IsInputValid = isInputValid;
            IsAlternativeProduct = isAlternativeProduct;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Linear motor base type data
        /// </summary>
        public LinearMotorBaseTypeData LinearMotorBaseTypeData { get; }

        /// <summary>
        /// Configuration infos
        /// </summary>
        public IConfiguration Configuration { get; }

        /// <summary>
        /// Specifies whether input was valid.
        /// false, if the order number specific update could not be executed in case the order number was not found.
        /// </summary>
        public bool IsInputValid { get; }

        /// <summary>
        /// Specifies whether the order number is an alternative product.
        /// </summary>
        public bool IsAlternativeProduct { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Clone method
        /// </summary>
        public FindLinearMotorByOrderNumberResult Clone()
        {
            // The two flags are copied by value, the reference members are cloned, and null
            // members stay null.
            return new FindLinearMotorByOrderNumberResult(LinearMotorBaseTypeData?.Clone(), 
                Configuration?.Clone(), IsInputValid, IsAlternativeProduct);
        }

        /// <summary>
        /// Equals method
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;
            if (!(obj is FindLinearMotorByOrderNumberResult o))
                return false;

            if (!EqualityComparer<LinearMotorBaseTypeData>.Default.Equals(LinearMotorBaseTypeData, o.LinearMotorBaseTypeData))
                return false;
            if (!ConfigurationEquals(o))
                return false;
            if (IsInputValid != o.IsInputValid)
                return false;
            if (IsAlternativeProduct != o.IsAlternativeProduct)
                return false;
            return true;
        }

        /// <summary>
        /// Configuration equals method
        /// </summary>
        private bool ConfigurationEquals(FindLinearMotorByOrderNumberResult o)
        {
            // Two null configurations count as equal, and one null configuration against one set
            // counts as different. Otherwise the configuration's own Equals decides.
            if (Configuration == null && o.Configuration != null || Configuration != null && o.Configuration == null || Configuration != null && o.Configuration != null && !Configuration.Equals(o.Configuration))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// GetHashCode method
        /// </summary>
        public override int GetHashCode()
        {
            // The hash uses the same four members that Equals compares.
            return HashCode.Combine(LinearMotorBaseTypeData, Configuration, IsInputValid, IsAlternativeProduct);
        }

        #endregion Methods
    }
}
