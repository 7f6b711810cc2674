/*
 * Request object for the force-factor service job. It carries the product data id, portfolio
 * settings with ambient conditions, dimensioning specs, a velocity multiplier and two providers,
 * each set once in the constructor and exposed through get-only properties. Equals and GetHashCode
 * work member by member, so two inputs built from equal parts count as equal. Clone builds a new
 * instance from cloned members.
 */
using System.Collections.Generic;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainServices.Interfaces;

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_GetForceFactorForSimpleSelectionLinear
{
    public class GetForceFactorForSimpleSelectionLinearInput : EqualityComparerBase<GetForceFactorForSimpleSelectionLinearInput>, ICloneable<GetForceFactorForSimpleSelectionLinearInput>
    {
        /// <summary>
        /// Stores the arguments without validation. Null checks happen later in the service job,
        /// which rejects an empty order number and throws when ambient conditions or dimensioning
        /// specs are missing. Note that velocityFactor comes before linearMotorDimSpecs in the
        /// parameter order, unlike the property order.
        /// </summary>
        public GetForceFactorForSimpleSelectionLinearInput(LinearMotorProductDataId dataId, MotorPortfolioSelectionSettings motorPortfolioSettings, double velocityFactor,
            LinearMotorDimSpecs linearMotorDimSpecs, IConverterDataProvider converterDataProvider, IMotorConfigurationResultsProvider configResultsProvider)
        {
            DataId = dataId;
            MotorPortfolioSettings = motorPortfolioSettings;
            LinearMotorDimSpecs = linearMotorDimSpecs;
            VelocityFactor = velocityFactor;
            ConverterDataProvider = converterDataProvider;
            ConfigResultsProvider = configResultsProvider;
        }

        public LinearMotorProductDataId DataId { get; }

        public MotorPortfolioSelectionSettings MotorPortfolioSettings { get; }

        public LinearMotorDimSpecs LinearMotorDimSpecs { get; }

        /// <summary>
        /// Multiplier the service job applies to the motor's velocity at rated force. For example,
        /// 0.5 asks for the force factor at half that velocity.
        /// </summary>
        public double VelocityFactor { get; }

        public IConverterDataProvider ConverterDataProvider { get; }

        public IMotorConfigurationResultsProvider ConfigResultsProvider { get; }

        /// <summary>
        /// Null members stay null, and each non-null member is cloned through its own Clone.
        /// VelocityFactor is a double and is passed along as is.
        /// </summary>
        public GetForceFactorForSimpleSelectionLinearInput Clone()
        {
            MotorPortfolioSelectionSettings motorPortfolioSelectionSettings = null;
            if (MotorPortfolioSettings != null)
            {
                motorPortfolioSelectionSettings = MotorPortfolioSettings.Clone();
            }

            LinearMotorDimSpecs linearMotorDimSpecs = null;
            if (LinearMotorDimSpecs != null)
            {
                linearMotorDimSpecs = LinearMotorDimSpecs.Clone();
            }

            return new GetForceFactorForSimpleSelectionLinearInput((LinearMotorProductDataId)DataId?.Clone(), motorPortfolioSelectionSettings, VelocityFactor,
                linearMotorDimSpecs, ConverterDataProvider?.Clone(), ConfigResultsProvider?.Clone());
        }

        /// <summary>
        /// Compares members in turn and returns false at the first difference. Reference members
        /// use their default equality comparers, which accept null on either side. VelocityFactor
        /// uses a significance-based double comparison instead of exact equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not GetForceFactorForSimpleSelectionLinearInput that)
            {
                return false;
            }

            if (!EqualityComparer<LinearMotorProductDataId>.Default.Equals(DataId, that.DataId))
            {
                return false;
            }

            if (!EqualityComparer<LinearMotorDimSpecs>.Default.Equals(LinearMotorDimSpecs, that.LinearMotorDimSpecs))
            {
                return false;
            }

            if (!EqualityComparer<MotorPortfolioSelectionSettings>.Default.Equals(MotorPortfolioSettings, that.MotorPortfolioSettings))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(VelocityFactor, that.VelocityFactor))
            {
                return false;
            }

            if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, that.ConverterDataProvider))
            {
                return false;
            }

            if (!EqualityComparer<IMotorConfigurationResultsProvider>.Default.Equals(ConfigResultsProvider, that.ConfigResultsProvider))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Combines all six members that Equals compares. HashCode.Add accepts null members.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(DataId);
            hash.Add(MotorPortfolioSettings);
            hash.Add(LinearMotorDimSpecs);
            hash.Add(VelocityFactor);
            hash.Add(EqualityComparer<IConverterDataProvider>.Default.GetHashCode(ConverterDataProvider));
            hash.Add(ConfigResultsProvider);
            return hash.ToHashCode();
        }
    }
}
