/*
 * Shared base for rotary alien-motor result calculators: it rejects null inputs, copies the
 * nameplate ratings from the product data's general data once at construction, and derives load
 * torques and currents from them. Subclasses add their own fields and supply the motor-data
 * completeness rule through the abstract CheckMotorDataCompleteness. That rule feeds both
 * IsMotorDataComplete and DoAllChecks. DoAllChecks gathers it with the load, torque, speed,
 * voltage and encoder checks into one status object. Missing nameplate values propagate as null
 * results rather than exceptions.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.AlienMotor.DimensioningResults;
using Shared.Motor.DomainServices.MotorCalculations;
using Siemens.Sizer.Significance;
using System.Collections.Generic;

namespace Shared.Motor.DomainServices.AlienMotor.MotorCalculations
{
    /// <summary>
    /// Holds the ratings as nullable values so an incompletely filled product can still be
    /// calculated, yielding nulls where inputs are missing.
    /// </summary>
    public abstract class AlienRotaryBaseResultsCalculator
    {
        #region properties
        protected AlienMotorProductData ProductData { get; }
        /// <summary>
        /// Snapshot taken in the constructor; later edits to ProductData.GeneralData are not
        /// reflected here.
        /// </summary>
        protected SZDouble? RatedPower { get; }
        protected SZDouble? RatedCurrent { get; }
        protected SZDouble? MaxCurrent { get; }
        protected SZDouble? RatedTorque { get; }
        protected SZDouble? MaxTorque { get; }
        protected SZDouble? RatedSpeed { get; }
        protected SZDouble? MaxSpeed { get; }
        protected IMotorEncoderSafetyChecks EncoderSafetyChecks { get; }
        #endregion


        #region constructors
        protected AlienRotaryBaseResultsCalculator(AlienMotorProductData productData, IMotorEncoderSafetyChecks encoderSafetyChecks)
        {
            // Both dependencies are mandatory; the null checks run before productData.GeneralData
            // is dereferenced below.
            ProductData = productData ?? throw new System.ArgumentNullException(nameof(productData));
            EncoderSafetyChecks = encoderSafetyChecks ?? throw new System.ArgumentNullException(nameof(encoderSafetyChecks));

            RatedPower = productData.GeneralData.RatedPower;
            RatedCurrent = productData.GeneralData.RatedCurrent;
            MaxCurrent = productData.GeneralData.MaxCurrent;
            RatedTorque = productData.GeneralData.RatedTorque;
            MaxTorque = productData.GeneralData.MaxTorque;
            RatedSpeed = productData.GeneralData.RatedSpeed;
            MaxSpeed = productData.GeneralData.MaxSpeed;
        }

        /// <summary>
        /// Builds a new list on every call, so callers may append subclass-specific values without
        /// affecting other callers.
        /// </summary>
        protected List<SZDouble?> MyMotorData
        {
            get { return new List<SZDouble?>() { RatedPower, RatedCurrent, MaxCurrent, RatedTorque, MaxTorque, RatedSpeed, MaxSpeed }; }
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Returns null when either the baseload factor or the rated torque is missing; otherwise
        /// scales rated torque, e.g. 10 Nm rated with factor 1.2 gives 12 Nm.
        /// </summary>
        protected double? CalculateBaseloadTorque(AlienMotorApplicationRequirements applicationRequirements)
        {
            if (!applicationRequirements.BaseloadWorkloadFactor.HasValue)
            {
                return null;
            }
            if (!RatedTorque.HasValue)
            {
                return null;
            }
            return RatedTorque.Value.Value * applicationRequirements.BaseloadWorkloadFactor.Value.Value;
        }

        /// <summary>
        /// Same rule as the baseload torque but with the overload factor, e.g. 10 Nm rated with
        /// factor 2.5 gives 25 Nm.
        /// </summary>
        protected double? CalculateOverloadTorque(AlienMotorApplicationRequirements applicationRequirements)
        {
            if (!applicationRequirements.OverloadWorkloadFactor.HasValue)
            {
                return null;
            }
            if (!RatedTorque.HasValue)
            {
                return null;
            }
            return RatedTorque.Value.Value * applicationRequirements.OverloadWorkloadFactor.Value.Value;
        }

        /// <summary>
        /// Returns a tuple of baseload current, overload current and a third current that is always
        /// 0 when calculated.
        /// </summary>
        public (double?, double?, double?) CalculateCurrents(double? baseLoad, double? overLoad)
        {
            if (!RatedTorque.HasValue
                || !MaxTorque.HasValue
                || !RatedCurrent.HasValue
                || !MaxCurrent.HasValue)
            {
                // All four torque and current ratings are needed to build the current calculator,
                // so any gap nulls every element of the tuple.
                return (null, null, null);
            }
            var currentCalculator = new AlienMotorCurrentCalculator(RatedTorque.Value.Value, RatedCurrent.Value.Value, MaxTorque.Value.Value, MaxCurrent.Value.Value);
            // A null load passed in is handed straight to the calculator, which decides the result
            // for that point.
            var baseloadCurrent = currentCalculator.CalculateCurrent(baseLoad);
            var overloadCurrent = currentCalculator.CalculateCurrent(overLoad);
            return (baseloadCurrent, overloadCurrent, 0);
        }

        /// <summary>
        /// Runs the subclass completeness rule against the product data held by this instance.
        /// </summary>
        public bool IsMotorDataComplete(ActiveFeatureInfo activeFeatureInfo)
        {
            return CheckMotorDataCompleteness(activeFeatureInfo, ProductData) == ValidationResult.Ok;
        }

        /// <summary>
        /// Takes the product data as a parameter rather than using ProductData, so the completeness
        /// check is evaluated on what the caller supplies.
        /// </summary>
        protected AlienMotorDimensioningStatus DoAllChecks(ActiveFeatureInfo activeFeatureInfo, AlienMotorProductData productData
                                                         , AlienMotorApplicationRequirements appRequirements
                                                         , AlienMotorOperatingPoints operatingPoints
                                                         , AlienMotorAvailableValues availableValues)
        {
            var motorDataCompleteCheck = CheckMotorDataCompleteness(activeFeatureInfo, productData);
            var loadDataCompleteCheck = AlienMotorCommonChecks.CheckLoadDataCompleteness(activeFeatureInfo, appRequirements);
            // Compares the operating point's relevant workload against the rated maximum torque; a
            // null MaxTorque is passed on as null.
            var maxWorkloadCheck = AlienMotorCommonChecks.ValueCheck(operatingPoints.RelevantWorkLoad4MaxWorkLoadCheck, MaxTorque?.Value);
            var maxSpeedCheck = AlienMotorCommonChecks.CheckMaxSpeed(activeFeatureInfo, appRequirements.MaxRequiredWorkSpeed?.Value, availableValues.MaxWorkSpeedAvailable);
            // Uses the motor's own maximum speed, not the required work speed, against the speed
            // available with 2 kV.
            var voltage2kVCheck = AlienMotorCommonChecks.CheckVoltage2kVLimit(activeFeatureInfo, MaxSpeed?.Value, availableValues.MaxWorkSpeedWith2kV);
            var motorEncoderSafetyCheck = EncoderSafetyChecks.CheckMotorEncoder4Safety();
            // Support matching is not evaluated here and is always reported as Unknown.
            const ValidationResult supportMatchingStatus = ValidationResult.Unknown;
            return new AlienMotorDimensioningStatus(
                                                    motorDataCompleteCheck,
                                                    loadDataCompleteCheck,
                                                    maxWorkloadCheck,
                                                    maxSpeedCheck,
                                                    voltage2kVCheck,
                                                    supportMatchingStatus,
                                                    motorEncoderSafetyCheck
                                                   );
        }
        /// <summary>
        /// Implemented by each subclass to list which product values must be present; returns Error
        /// or Ok.
        /// </summary>
        internal abstract ValidationResult CheckMotorDataCompleteness(ActiveFeatureInfo activeFeatureInfo, AlienMotorProductData productData);
        /// <summary>
        /// Each connection kind is checked only if its feature is active; an inactive feature
        /// counts as complete.
        /// </summary>
        internal static bool IsConnectionDataComplete(ActiveFeatureInfo activeFeatureInfo, AlienMotorConnectionData connectionData)
        {
            bool powerConnectionCompleted = true;
            bool signalConnectionCompleted = true;

            if (activeFeatureInfo.IsPowerConnFeatureActive())
            {
                // A power cable variant must be chosen whenever the power connection feature is
                // active.
                powerConnectionCompleted = connectionData.PowerCableVariant != null;

                // Connector and cross section are only required when the variant is unset or
                // anything other than NONE; e.g. variant NONE alone is complete, while a null
                // variant stays incomplete regardless.
                if (connectionData.PowerCableVariant is null or not Shared.Motor.DomainModel.Enums.AlienMotor.PowerCableVariant.NONE)
                {
                    powerConnectionCompleted = powerConnectionCompleted && (connectionData.PowerCableConnector != null);
                    powerConnectionCompleted = powerConnectionCompleted && (!string.IsNullOrEmpty(connectionData.PowerCableCrossSection));
                }
            }
            if (activeFeatureInfo.IsSignalConnFeatureActive())
            {
                // A signal type must be chosen whenever the signal connection feature is active.
                signalConnectionCompleted = connectionData.SignalType != null;
                // A Temperature signal needs no connector; any other type, or a missing type, also
                // requires SignalConnector.
                if (connectionData.SignalType is null or not Shared.Motor.DomainModel.Enums.AlienMotor.SignalType.Temperature)
                {
                    signalConnectionCompleted = signalConnectionCompleted && (connectionData.SignalConnector != null);
                }
            }
            return powerConnectionCompleted && signalConnectionCompleted;
        }
        #endregion
    }
}
