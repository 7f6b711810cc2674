/*
 * Bundles what one geared-motor validation run needs into read-only properties set once in the
 * constructor: the product data id, load data, portfolio and dimensioning-spec settings, auxiliary
 * interfaces, a configuration results provider and a logging callback. Clone builds a new instance
 * from copies of the data members. Equals and GetHashCode work over the same five members, so
 * inputs that are equal also hash alike. The logging callback travels with the input but takes no
 * part in equality, hashing or copying.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System.Collections.Generic;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;

namespace Shared.Motor.ApplicationServices.VS_ValidateGearedMotor
{
    public class ValidateGearedMotorInput : EqualityComparerBase<ValidateGearedMotorInput>,
        ICloneable<ValidateGearedMotorInput>
    {

        #region Properties

        public MotorProductDataId DataId { get; }

        public LoadRelatedData LoadRelatedData { get; }
        public PortfolioAndDimSpecSettings PortfolioAndDimSpecSettings { get; }
        public AuxiliaryInterfaces AuxiliaryInterfaces { get; }
        public IMotorConfigurationResultsProvider ConfigurationResultsProvider { get; }
        /// <summary>
        /// Callback that receives log text. It is left out of Equals and GetHashCode, so two inputs
        /// that differ only in their logger count as equal.
        /// </summary>
        public Action<string> LogAction { get; }

        #endregion

        #region Constructor

        public ValidateGearedMotorInput(MotorProductDataId dataId, LoadRelatedData loadRelatedData, PortfolioAndDimSpecSettings portfolioAndDimSpecSettings, AuxiliaryInterfaces auxiliaryInterfaces, IMotorConfigurationResultsProvider configurationResultsProvider, Action<string> logAction)
        {
            this.DataId = dataId;
            LoadRelatedData = loadRelatedData;
            PortfolioAndDimSpecSettings = portfolioAndDimSpecSettings;
            AuxiliaryInterfaces = auxiliaryInterfaces;
            ConfigurationResultsProvider = configurationResultsProvider;
            this.LogAction = logAction;
        }


        #endregion

        /// <summary>
        /// Each data member is copied through its own Clone, and the null-conditional passes a null
        /// member through as null instead of throwing. The LogAction delegate is handed over
        /// unchanged, so the copy logs to the same target as the original.
        /// </summary>
        public ValidateGearedMotorInput Clone()
        {
            var clonedDataId = (MotorProductDataId)DataId?.Clone();
            var clonedConfigurationResultsProvider = ConfigurationResultsProvider?.Clone();

            return new ValidateGearedMotorInput(clonedDataId, LoadRelatedData?.Clone(), PortfolioAndDimSpecSettings?.Clone(), AuxiliaryInterfaces?.Clone(), clonedConfigurationResultsProvider, LogAction);
        }


        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            // The pattern match rejects both null and objects of other types, and binds the typed
            // instance that the member comparisons below use.
            if (!(obj is ValidateGearedMotorInput other))
                return false;

            if (!EqualityComparer<MotorProductDataId>.Default.Equals(DataId, other.DataId))
                return false;

            if (!EqualityComparer<LoadRelatedData>.Default.Equals(LoadRelatedData, other.LoadRelatedData))
                return false;

            if (!EqualityComparer<PortfolioAndDimSpecSettings>.Default.Equals(PortfolioAndDimSpecSettings, other.PortfolioAndDimSpecSettings))
                return false;

            if (!EqualityComparer<AuxiliaryInterfaces>.Default.Equals(AuxiliaryInterfaces, other.AuxiliaryInterfaces))
                return false;

            if (!EqualityComparer<IMotorConfigurationResultsProvider>.Default.Equals(ConfigurationResultsProvider, other.ConfigurationResultsProvider))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();

            hashCode.Add(DataId);
            hashCode.Add(LoadRelatedData);
            hashCode.Add(PortfolioAndDimSpecSettings);
            hashCode.Add(AuxiliaryInterfaces);
            hashCode.Add(ConfigurationResultsProvider);


            return hashCode.ToHashCode();
        }
    }
}
