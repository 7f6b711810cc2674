using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Motor.ApplicationServices.VS_ValidateAdapterGearedMotor
{
    /// <summary>
    /// Class with service input parameters.
    /// <para>
    /// An adapter with gearbox exchange is a variant of the gear exchange, which in contrast to a gear exchange retains
    /// the entire adapter. Only the gear is dismantled from the gear drive. To do this, it is necessary to dismantle the motor with the
    /// coupling and inject it into the adapter with the new gearbox.
    /// </para>
    /// </summary>
    public class ValidateAdapterGearedMotorInput : EqualityComparerBase<ValidateAdapterGearedMotorInput>, ICloneable<ValidateAdapterGearedMotorInput>
    {
        /// <summary>
        /// A database identifier pointing to a motor product.
        /// Carries full order number of selected motor.
        /// </summary>
        public MotorProductDataId DataId { get; }

        /// <summary>
        /// LoadRelatedData
        /// </summary>
        public LoadRelatedData LoadRelatedData { get; }

        /// <summary>
        /// PortfolioAndDimSpecSettings
        /// </summary>
        public PortfolioAndDimSpecSettings PortfolioAndDimSpecSettings { get; }

        /// <summary>
        /// AuxiliaryInterfaces
        /// </summary>
        public AuxiliaryInterfaces AuxiliaryInterfaces { get; }

        /// <summary>
        /// Configuration result provider for adapter combinations
        /// </summary>
        public IAdapterGearedMotorConfigurationResultsProvider ConfigurationResultsProvider { get; }

        /// <summary>
        /// Action to retreive log messages in context with service calls.
        /// </summary>
        public Action<string> LogAction { get; }

        /// <summary>
        /// Class with service input parameters.
        /// </summary>
        public ValidateAdapterGearedMotorInput(MotorProductDataId dataId,
                                               LoadRelatedData loadRelatedData,
                                               PortfolioAndDimSpecSettings portfolioAndDimSpecSettings,
                                               AuxiliaryInterfaces auxiliaryInterfaces,
                                               IAdapterGearedMotorConfigurationResultsProvider configurationResultsProvider,
                                               Action<string> logAction)
        {
            DataId = dataId;
            LoadRelatedData = loadRelatedData;
            PortfolioAndDimSpecSettings = portfolioAndDimSpecSettings;
            AuxiliaryInterfaces = auxiliaryInterfaces;
            ConfigurationResultsProvider = configurationResultsProvider;
            LogAction = logAction;
        }

        /// <summary>
        /// Returns a clone of this object.
        /// </summary>
        /// <returns>Returns a clone of this object.</returns>
        public ValidateAdapterGearedMotorInput Clone()
        {
            MotorProductDataId newDataId = null;
            if (DataId != null)
            {
                // The data identifier is cloned only when present; a null identifier stays null in
                // the copy.
                newDataId = (MotorProductDataId)DataId.Clone();
            }

            IAdapterGearedMotorConfigurationResultsProvider clonedConfigurationResultsProvider = null;
            if (ConfigurationResultsProvider != null)
            {
                // The configuration results provider is cloned too, so the copy does not share it
                // with the source.
                clonedConfigurationResultsProvider = ConfigurationResultsProvider.Clone();
            }

            // The log action is shared by reference, not copied.
            return new ValidateAdapterGearedMotorInput(newDataId,
                                                       LoadRelatedData?.Clone(),
                                                       PortfolioAndDimSpecSettings?.Clone(),
                                                       AuxiliaryInterfaces?.Clone(),
                                                       clonedConfigurationResultsProvider,
                                                       LogAction);
        }

        /// <summary>
        /// Determines whether objects equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var cast = obj as ValidateAdapterGearedMotorInput;
            if (cast == null)
            {
                return false;
            }

            // Log action is left out of the comparison, so two inputs that differ only in logging
            // compare equal.
            if (!EqualityComparer<MotorProductDataId>.Default.Equals(DataId, cast.DataId))
            {
                return false;
            }

            if (!EqualityComparer<LoadRelatedData>.Default.Equals(LoadRelatedData, cast.LoadRelatedData))
            {
                return false;
            }

            if (!EqualityComparer<PortfolioAndDimSpecSettings>.Default.Equals(PortfolioAndDimSpecSettings, cast.PortfolioAndDimSpecSettings))
            {
                return false;
            }

            if (!EqualityComparer<AuxiliaryInterfaces>.Default.Equals(AuxiliaryInterfaces, cast.AuxiliaryInterfaces))
            {
                return false;
            }

            if (!EqualityComparer<IAdapterGearedMotorConfigurationResultsProvider>.Default.Equals(ConfigurationResultsProvider, cast.ConfigurationResultsProvider))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Serves as the default hash function.
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes the same five members Equals compares, leaving out the log action, so equal
            // inputs get equal hash codes.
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
