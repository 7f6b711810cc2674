/*
 * Bundles the product data, providers, settings and interfaces that one motor check needs,
 * together with a logging callback, all fixed at construction. Three shortcut properties read
 * through the auxiliary interfaces. Equals and GetHashCode use the same seven members, so inputs
 * that differ only in their log action are equal and hash alike.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;

namespace Shared.Motor.ApplicationServices.VS_ValidateMotor
{
    /// <summary>
    /// Inputs for checking one standard rotary motor against its load (<see cref="VS_ValidateMotor"/>).
    /// The converter data provider, the motor/converter combination check and the axis data are taken
    /// from the auxiliary interfaces. Equality and copying cover every member except LogAction.
    /// </summary>
    public class ValidateMotorInput : EqualityComparerBase<ValidateMotorInput>, ICloneable<ValidateMotorInput>
    {
        /// <summary>
        /// No argument is checked for null; each value is stored as given, including the log
        /// action.
        /// </summary>
        public ValidateMotorInput(MotorProductDataId dataId, IMotorConfigurationResultsProvider motorConfigResultsProvider,
                                  ILoadDataProviderForRotaryMotors loadDataProvider, MotorDimensioningSpecifications specifications,
                                  MotorPortfolioSelectionSettings portfolioSelectionSettings, StandardSupplySystem standardSupplySystem,
                                  AuxiliaryInterfaces auxiliaryInterfaces, Action<string> logAction)
        {
            DataId = dataId;
            MotorConfigResultsProvider = motorConfigResultsProvider;
            LoadDataProvider = loadDataProvider;
            Specifications = specifications;
            PortfolioSelectionSettings = portfolioSelectionSettings;
            StandardSupplySystem = standardSupplySystem;
            AuxiliaryInterfaces = auxiliaryInterfaces;
            LogAction = logAction;
        }

        public MotorProductDataId DataId { get; }
        public IMotorConfigurationResultsProvider MotorConfigResultsProvider { get; }
        public ILoadDataProviderForRotaryMotors LoadDataProvider { get; }
        public MotorDimensioningSpecifications Specifications { get; }
        public MotorPortfolioSelectionSettings PortfolioSelectionSettings { get; }
        public StandardSupplySystem StandardSupplySystem { get; }
        public AuxiliaryInterfaces AuxiliaryInterfaces { get; }
        /// <summary>
        /// Left out of Equals and GetHashCode; Clone hands the same delegate to the copy.
        /// </summary>
        public Action<string> LogAction { get; }

        /// <summary>
        /// These three return null when no auxiliary interfaces were given, rather than throwing,
        /// so callers must check the result.
        /// </summary>
        public IConverterDataProvider ConverterDataProvider => AuxiliaryInterfaces?.ConverterDataProvider;
        public ICheckMotorConverterCombination CheckMotorConverterCombination => AuxiliaryInterfaces?.CheckMotorConverterCombination;
        public IAxisDataForMotors AxisDataForMotors => AuxiliaryInterfaces?.AxisData;

        /// <summary>
        /// The data id, results provider, settings and interfaces are cloned; the load provider, the
        /// (immutable) specifications and the log action are shared with the original.
        /// </summary>
        public ValidateMotorInput Clone()
            => new ValidateMotorInput((MotorProductDataId)DataId?.Clone(), MotorConfigResultsProvider?.Clone(), LoadDataProvider,
                                      Specifications, PortfolioSelectionSettings?.Clone(), StandardSupplySystem,
                                      AuxiliaryInterfaces?.Clone(), LogAction);

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            if (obj is not ValidateMotorInput other)
                return false;

            // The static object.Equals returns true for two nulls and false for one null before
            // calling the member's own Equals, so members that may be null need no separate check.
            // The results provider goes through EqualityComparer.Default, which handles nulls the
            // same way.
            return Equals(DataId, other.DataId)
                   && EqualityComparer<IMotorConfigurationResultsProvider>.Default.Equals(MotorConfigResultsProvider, other.MotorConfigResultsProvider)
                   && Equals(LoadDataProvider, other.LoadDataProvider)
                   && Equals(Specifications, other.Specifications)
                   && Equals(PortfolioSelectionSettings, other.PortfolioSelectionSettings)
                   && Equals(StandardSupplySystem, other.StandardSupplySystem)
                   && Equals(AuxiliaryInterfaces, other.AuxiliaryInterfaces);
        }

        public override int GetHashCode()
        {
            var hash = new HashCode();
            // Hashes exactly the members Equals compares, so equal inputs get equal hash codes as
            // long as each member's hash agrees with its Equals. A member added to one method must
            // be added to the other.
            hash.Add(DataId);
            hash.Add(MotorConfigResultsProvider);
            hash.Add(LoadDataProvider);
            hash.Add(Specifications);
            hash.Add(PortfolioSelectionSettings);
            hash.Add(StandardSupplySystem);
            hash.Add(AuxiliaryInterfaces);
            return hash.ToHashCode();
        }
    }
}
