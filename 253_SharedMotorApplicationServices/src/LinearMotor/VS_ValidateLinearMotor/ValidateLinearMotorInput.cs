/*
 * Bundles what the linear-motor validation needs into one immutable input: the product data id,
 * the configuration-results and load providers, the dimensioning specifications, the portfolio
 * settings, the auxiliary interfaces and a logging callback. The constructor sets every value
 * once, and each is exposed as a get-only property. Clone copies the id, configuration-results
 * provider, portfolio settings and auxiliary interfaces, and shares the load provider,
 * specifications and log callback with the original. Equals and GetHashCode work on six of the
 * seven members, so inputs can be compared or used as keys.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor;

namespace Shared.Motor.ApplicationServices.LinearMotor.VS_ValidateLinearMotor
{
    /// <summary>Input for the <see cref="SS_ValidateLinearMotor"/> service.</summary>
    public class ValidateLinearMotorInput : EqualityComparerBase<ValidateLinearMotorInput>, ICloneable<ValidateLinearMotorInput>
    {
        /// <summary>
        /// No argument is checked, so any of them may be null; Clone, Equals and GetHashCode all
        /// handle null members.
        /// </summary>
        public ValidateLinearMotorInput (LinearMotorProductDataId dataId, IMotorConfigurationResultsProvider motorConfigResultsProvider, ILoadDataProviderForLinearMotors loadProvider, LinearMotorDimSpecs specifications,
                                         MotorPortfolioSelectionSettings portfolioSelectionSettings, AuxiliaryInterfaces auxiliaryInterfaces, Action<string> logAction)
        {
            DataId                     = dataId;
            MotorConfigResultsProvider = motorConfigResultsProvider;
            LoadProvider               = loadProvider;
            Specifications             = specifications;
            PortfolioSelectionSettings = portfolioSelectionSettings;
            AuxiliaryInterfaces        = auxiliaryInterfaces;
            LogAction                  = logAction;
        }

        //-----------------------------------------------------------------------------
        public LinearMotorProductDataId DataId {get;}
        public ILoadDataProviderForLinearMotors LoadProvider {get;}
        public LinearMotorDimSpecs Specifications {get;}
        public IMotorConfigurationResultsProvider MotorConfigResultsProvider {get;}
        public MotorPortfolioSelectionSettings PortfolioSelectionSettings {get;}
        /// <summary>
        /// LogAction is left out of Equals and GetHashCode, so two inputs that differ only in their
        /// logging callback compare equal.
        /// </summary>
        public Action<string> LogAction {get;}
        public AuxiliaryInterfaces AuxiliaryInterfaces {get;}

        //-----------------------------------------------------------------------------
        public ValidateLinearMotorInput Clone()
        {
            LinearMotorProductDataId dataId = null;
            if (DataId != null)
            {
                // The cast assumes DataId.Clone returns a LinearMotorProductDataId; any other type
                // would make it throw InvalidCastException.
                dataId = (LinearMotorProductDataId) DataId.Clone();
            }

            IMotorConfigurationResultsProvider motorConfigResultsProvider = null;
            if (MotorConfigResultsProvider != null)
            {
                motorConfigResultsProvider = MotorConfigResultsProvider.Clone();
            }

            LinearMotorDimSpecs specs = null;
            if (Specifications != null)
            {
                // The copy gets the same instance rather than a clone, relying on the type being
                // immutable as the comment says; a null Specifications simply stays null.
                specs = Specifications; // is immutable
            }

            // LoadProvider and LogAction are passed by reference, so the clone shares them with
            // the original; the two settings objects are cloned only when they are non-null.
            return new ValidateLinearMotorInput (dataId, motorConfigResultsProvider, LoadProvider, specs, PortfolioSelectionSettings?.Clone(), AuxiliaryInterfaces?.Clone(), LogAction);
        }

        //-----------------------------------------------------------------------------
        public override bool Equals (object obj)
        {
            // Returns true at once when obj is this same instance, before the member-by-member
            // comparison.
            if (this == obj)
            {
                return true;
            }

            if (!(obj is ValidateLinearMotorInput other))
            {
                return false;
            }

            // The static object.Equals calls return true when both members are null and false when
            // only one is; otherwise they defer to the member's own Equals.
            if (!Equals (DataId, other.DataId))
            {
                return false;
            }

            if (!Equals (MotorConfigResultsProvider, other.MotorConfigResultsProvider))
            {
                return false;
            }

            if (!Equals (LoadProvider, other.LoadProvider))
            {
                return false;
            }

            if (!Equals (Specifications, other.Specifications))
            {
                return false;
            }

            if (!Equals (PortfolioSelectionSettings, other.PortfolioSelectionSettings))
            {
                return false;
            }

            if (!Equals (AuxiliaryInterfaces, other.AuxiliaryInterfaces))
            {
                return false;
            }

            return true;
        }

        //-----------------------------------------------------------------------------
        public override int GetHashCode()
        {
            // Hashes the same six members that Equals compares, so equal inputs get equal hashes
            // as long as each member's hash agrees with its own Equals; HashCode.Add accepts null
            // members.
            System.HashCode hash = new System.HashCode();
            hash.Add (DataId);
            hash.Add (MotorConfigResultsProvider);
            hash.Add (LoadProvider);
            hash.Add (Specifications);
            hash.Add (PortfolioSelectionSettings);
            hash.Add (AuxiliaryInterfaces);
            return hash.ToHashCode();
        }
    }
}
