/*
 * Base for strategies behind a selected motor's details view. On top of the selected-base-type
 * strategy, it adds abstract accessors for dimensioning, ambient, gearbox and braking-related data
 * and keeps the consider-options flag given at construction. When motor events are registered, it
 * also listens to the partner axis of a gantry or main/sub pairing and to that axis's motor, then
 * defers to the base registration. GetMotionProfileMovementIdentifiers combines the derived
 * braking-detail extraction with the current Result.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
namespace Desktop.Motor.UI.Backend.Common
{
    public abstract class AbstractDetailsViewControllerStrategy<TDetailsInput, TDetailsResult> : AbstractSelectedBaseTypeControllerStrategy<TDetailsInput, TDetailsResult>
    {
        /// <summary>
        /// Set from the constructor argument and exposed read-only through ConsiderOptions; being
        /// protected, derived classes can still reassign it.
        /// </summary>
        protected bool _considerOptions;

        public abstract bool IsMechanicsSpecifiedForMechanicalBrake { get; }
        public abstract bool IsSolutionSelected { get; }
        public abstract bool IsMotionProfileAndMechanicsSpecified { get; }
        public abstract MotorCompleteDimensioningData CompleteDimensioningData { get; }
        public abstract AmbientConditionsMotor AmbientConditions { get; }
        public abstract GearedDimensioningSpecifications DimSpecs { get; }
        public abstract MotorSolution MotorSolution { get; }
        public bool ConsiderOptions => _considerOptions;
        public abstract bool IsPlanetaryGearbox { get; }
        public abstract bool ShowHydraInfo { get; }
        public abstract bool IsConverterIntegrated { get; }

        protected AbstractDetailsViewControllerStrategy(
            IAxis axis,
            IChangeObserver changeObserver,
            bool considerOptions,
            IConfigurationResultsProviderFactory configResultsProviderFactory) :
            base(axis, changeObserver, configResultsProviderFactory)
        {
            _considerOptions = considerOptions;
        }

        public abstract void SetMotorDataIdToShowDetails(MotorProductDataId dataId, int? freqConvSeriesId, bool useSelectedBaseTypeFromPersistence, bool considerOptions);

        /// <summary>
        /// Each extra registration is guarded. An axis without a gantry or main/sub partner, or a
        /// partner without a motor, adds nothing, and a null ChangeObserver skips them all. The
        /// partner subscriptions are made before delegating to the base registration with the given
        /// motor.
        /// </summary>
        protected override void RegisterForMotorEvents(IMotor motor)
        {
            var otherGantryAxis = Axis.GetOtherGantryAxis();
            if (otherGantryAxis != null)
                ChangeObserver?.Register(this, otherGantryAxis.Id,
                    new HashSet<int>() { (int)AxisNotifications.MovementChanged }); //to update forceoverview if movement changes
            var otherGantryMotor = otherGantryAxis?.GetMotor();
            if (otherGantryMotor != null)
                ChangeObserver?.Register(this, otherGantryMotor.Id,
                    new HashSet<int>() { (int)MotorNotifications.DimensioningSpecificationsChanged}); //to update forceoverview when breakposition of gantry axis changes

            var otherMainSubAxis = Axis.GetOtherMainSubAxis();
            if (otherMainSubAxis != null)
                ChangeObserver?.Register(this, otherMainSubAxis.Id,
                    new HashSet<int>() { (int)AxisNotifications.MovementChanged }); //to update forceoverview if movement changes
            var otherMainSubAxisMotor = otherMainSubAxis?.GetMotor();
            if (otherMainSubAxisMotor != null)
                ChangeObserver?.Register(this, otherMainSubAxisMotor.Id,
                    new HashSet<int>() { (int)MotorNotifications.DimensioningSpecificationsChanged }); //to update forceoverview when breakposition of main/sub axis changes
            base.RegisterForMotorEvents(motor);
        }

        public abstract BrakingDetails ExtractBrakingDetailsFromResult(TDetailsResult result);

        /// <summary>
        /// Works on whatever Result holds at call time, so ExtractBrakingDetailsFromResult must
        /// handle that value, including the default before any result has been set.
        /// </summary>
        public Tuple<int, string> GetMotionProfileMovementIdentifiers()
        {
            var brakingDetails = ExtractBrakingDetailsFromResult(Result);
            return MotionProfileMovementIdentifiersProvider.GetMotionProfileMovementIdentifiersForBrakingDetails(brakingDetails, Axis);
        }

    }
}
