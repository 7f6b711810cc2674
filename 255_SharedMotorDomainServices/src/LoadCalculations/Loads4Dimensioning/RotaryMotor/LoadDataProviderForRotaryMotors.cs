/*
 * Routes load requests for rotary-motor dimensioning to one of two providers: the mechanical
 * system provider when a load is available, otherwise the simple selection provider. The flag is
 * fixed at construction, and the constructor rejects a null provider for whichever mode the flag
 * selects, while the unused provider may be null. The rated torque, speed, gearbox and adapter
 * arguments matter only in simple selection; with a load available they are ignored. A few members
 * test the mechanical provider for null instead of testing the flag, so they use it whenever one
 * was supplied.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.Interfaces.Transmission;

namespace Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor
{
    /// <summary>
    /// class that provides the correct load data, either a simple selection load
    /// or a load received from the mechanical system (via DM)
    /// </summary>
    public class LoadDataProviderForRotaryMotors :
        EqualityComparerBase<LoadDataProviderForRotaryMotors>, ILoadDataProviderForRotaryMotors,
        ICloneable<ILoadDataProviderForRotaryMotors>
    {
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="isLoadAvailable">whether or not a load is available</param>
        /// <param name="mechanicalSystemLoadDataProvider">the data provider for load data</param>
        /// <param name="simpleSelectionLoadDataProvider">the data provider for simple selection data</param>
        public LoadDataProviderForRotaryMotors(bool isLoadAvailable,
                                                IMechanicalSystemLoadDataProviderForRotaryMotors mechanicalSystemLoadDataProvider,
                                                ISimpleSelectionLoadDataProviderForRotaryMotors simpleSelectionLoadDataProvider)
        {
            // Only the provider for the selected mode is required; passing both is allowed, and
            // the other one is simply kept.
            if (isLoadAvailable && (mechanicalSystemLoadDataProvider == null))
            {
                throw new ArgumentNullException(nameof(mechanicalSystemLoadDataProvider), "Must not be null if a load is available");
            }

            if (isLoadAvailable == false && (simpleSelectionLoadDataProvider == null))
            {
                throw new ArgumentNullException(nameof(simpleSelectionLoadDataProvider), "Must not be null if no load is available");
            }

            IsLoadAvailable = isLoadAvailable;
            MechanicalSystemLoadDataProvider = mechanicalSystemLoadDataProvider;
            SimpleSelectionLoadDataProvider = simpleSelectionLoadDataProvider;
        }

        /// <summary>
        /// These three values are read-only after construction, so the routing decision never
        /// changes for an instance.
        /// </summary>
        private bool IsLoadAvailable { get; }
        private IMechanicalSystemLoadDataProviderForRotaryMotors MechanicalSystemLoadDataProvider { get; }
        private ISimpleSelectionLoadDataProviderForRotaryMotors SimpleSelectionLoadDataProvider { get; }

        ///<inheritdoc/>
        public bool IsSimpleSelection => IsLoadAvailable == false;

        ///<inheritdoc/>
        public bool IsMechanicalSystemAvailableForMechanicalBrake =>
                    MechanicalSystemLoadDataProvider?.IsMechanicalSystemAvailableForMechanicalBrake() ?? false;

        /// <summary>
        /// returns the complexer Loads4Dimensioning
        /// </summary>
        /// <param name="ratedTorque">to use as a fallback</param>
        /// <param name="ratedSpeed">to use as a fallback</param>
        /// <param name="gearboxData">to use as a fallback</param>
        /// <param name="adapterData">to use as a fallback</param>
        /// <returns>the complex loads for motor dimensioning</returns>
        public AllLoadsAtStage GetLoadData(double? ratedTorque, double? ratedSpeed,
                                            GearBoxProductData gearboxData, GearBoxAdapterProductData adapterData,
                                            bool suppressGearboxThermalLosses)
        {
            if (IsLoadAvailable)
            {
                // GetLoadData and GetSymmetricLoadData behave the same: both return the symmetric
                // mechanical load when a load is available.
                return MechanicalSystemLoadDataProvider.GetSymmetricLoadData();
            }

            return SimpleSelectionLoadDataProvider.GetLoadData(ratedTorque, ratedSpeed, gearboxData, adapterData, suppressGearboxThermalLosses);
        }

        /// <inheritdoc />
        public AllLoadsAtStage GetMostAsymmetricLoadData(double? ratedTorque, double? ratedSpeed,
                                                       GearBoxProductData gearboxData, GearBoxAdapterProductData adapterData,
                                                       bool suppressGearboxThermalLosses)
        {
            if (IsLoadAvailable)
            {
                return MechanicalSystemLoadDataProvider.GetMostAsymmetricLoadData();
            }

            // Without a load there is no asymmetric variant, so this returns the same simple
            // selection result as the symmetric methods.
            return SimpleSelectionLoadDataProvider.GetLoadData(ratedTorque, ratedSpeed, gearboxData, adapterData, suppressGearboxThermalLosses);
        }

        /// <summary>
        /// returns the load cycle at motor shaft, if mechanical system is available, otherwise null
        /// </summary>
        /// <param name="motorTransmissionChain">motor transmission chain for the selected motor</param>
        /// <returns>load cycle at motor shaft or null if simple selection</returns>
        public ILoadCycleAtStage GetLoadCycleAtMotorShaft(ITransmissionChain motorTransmissionChain)
        {
            // Yields null in simple selection instead of asking either provider.
            return IsLoadAvailable ? MechanicalSystemLoadDataProvider?.GetLoadCycleOnMotorShaft(motorTransmissionChain) : null;
        }

        /// <inheritdoc/>
        public AllLoadsAtStage GetSymmetricLoadData(double? ratedTorque, double? ratedSpeed,
                                                        GearBoxProductData gearboxData, GearBoxAdapterProductData adapterData,
                                                        bool suppressGearboxThermalLosses)
        {
            if (IsLoadAvailable)
            {
                return MechanicalSystemLoadDataProvider.GetSymmetricLoadData();
            }

            return SimpleSelectionLoadDataProvider.GetLoadData(ratedTorque, ratedSpeed, gearboxData, adapterData, suppressGearboxThermalLosses);
        }

        /// <summary>
        /// delivers the number of motors used in the machine
        /// </summary>
        /// <returns>number of motors</returns>
        public int GetCountOfMotors()
        {
            // The motor count comes from whichever provider the flag selects.
            if (IsLoadAvailable)
            {
                return MechanicalSystemLoadDataProvider.GetCountOfMotors();
            }

            return SimpleSelectionLoadDataProvider.GetCountOfMotors();
        }

        ///<inheritdoc/>
        public RadialForce GetRadialForce()
        {
            // This depends on the mechanical provider being present, not on the flag, so a
            // provider passed alongside a simple selection is still queried; with none, it returns
            // null.
            return MechanicalSystemLoadDataProvider?.GetRadialForce();
        }

        ///<inheritdoc/>
        public ILoadDataProviderForRotaryMotors Clone()
        {
            // Both providers are cloned, and the constructor's null checks run again on the
            // copies.
            return new LoadDataProviderForRotaryMotors(IsLoadAvailable, 
                                                        MechanicalSystemLoadDataProvider?.Clone(), 
                                                        SimpleSelectionLoadDataProvider?.Clone());
        }

        ///<inheritdoc/>
        public override bool Equals(object obj)
        {
            // Two instances are equal when the flag matches and each provider pair is equal under
            // its default equality comparer, which also treats two nulls as equal. GetHashCode
            // combines the same three values, so equal instances hash alike.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not LoadDataProviderForRotaryMotors otherLoadDataProvider)
            {
                return false;
            }

            if (IsLoadAvailable != otherLoadDataProvider.IsLoadAvailable)
            {
                return false;
            }

            if (!System.Collections.Generic.EqualityComparer<IMechanicalSystemLoadDataProviderForRotaryMotors>.Default.
                                        Equals(MechanicalSystemLoadDataProvider, otherLoadDataProvider.MechanicalSystemLoadDataProvider))
            {
                return false;
            }

            if (!System.Collections.Generic.EqualityComparer<ISimpleSelectionLoadDataProviderForRotaryMotors>.Default.
                                        Equals(SimpleSelectionLoadDataProvider, otherLoadDataProvider.SimpleSelectionLoadDataProvider))
            {
                return false;
            }

            return true; 
        }

        ///<inheritdoc/>
        public override int GetHashCode()
        {
            return HashCode.Combine(IsLoadAvailable, MechanicalSystemLoadDataProvider, SimpleSelectionLoadDataProvider);
        }

        /// <inheritdoc/>
        public (IDiscretizedLoad, ICalculatedLoadPoints) ApplyMotorCountToDcLinkLoad(IDiscretizedLoad discretizedLoad, 
                                                                                                                        ICalculatedLoadPoints calculatedLoadPoints)
        {
            // With no mechanical provider, both tuple elements come back null; the flag is not
            // checked here.
            return MechanicalSystemLoadDataProvider?.ApplyMotorCountToDcLinkLoad(discretizedLoad, calculatedLoadPoints) ?? (null, null);
        }

        /// <inheritdoc/>
        public double? GetRadialForceForTorque(double torque)
        {
            // These three optional queries return null in simple selection and otherwise pass
            // straight through to the mechanical provider.
            return !IsLoadAvailable ? null : MechanicalSystemLoadDataProvider.GetRadialForceForTorque(torque);
        }

        /// <inheritdoc/>
        public double? GetTensionTorque()
        {
            return !IsLoadAvailable ? null : MechanicalSystemLoadDataProvider.GetTensionTorque();
        }

        /// <inheritdoc/>
        public double? GetSumOfLoadInertia4SpindleMechanics()
        {
            return !IsLoadAvailable ? null : MechanicalSystemLoadDataProvider.GetSumOfLoadInertia4SpindleMechanics();
        }
    }
}
