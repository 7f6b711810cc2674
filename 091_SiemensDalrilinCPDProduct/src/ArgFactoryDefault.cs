/*
 * Default argument factory that takes its I²t and trip-current values from curve data checked by a
 * CurveDataValidator. The validator is built from the cached configuration and the infeed's
 * minimum nominal voltage, but only when an infeed exists; without one it stays null and the base
 * reports curve data as missing and invalid. The I²t factor reads the let-through-energy curve at
 * the prospective short-circuit current, using the single-pole value for single-phase loads and
 * the three-pole value otherwise. Start-up I²t is the square of starting current times a start
 * duration or overload class.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CurveDataLib.Common;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.CPD.Product
{
    [ExcludeFromCodeCoverage]
    internal class ArgFactoryDefault : FeederArgFactoryBase
    {
        private CurveDataValidator m_CurveDataValidator;
        public ArgFactoryDefault(ICpdDataProvider dataProvider, IFeederIec feeder, IInfeedIec infeed)
            : base(dataProvider, feeder, infeed)
        {
            // Reads Configuration, so the configuration is created and cached during construction.
            InitCurveData();
        }
        public override CurveDataValidator CurveDataValidator => m_CurveDataValidator;

        internal override double GetI2tFactor()
        {
            return GetI2tFactorThroughCurveData();
        }

        /// <summary>
        /// Soft-started motors use the soft starter's real starting time; other loads only add a
        /// start-up value when the overload class exceeds 10.
        /// </summary>
        internal override double? GetI2tFactorStartupCondition()
        {
            if (m_Feeder.AssociatedLoad.LoadType == CpdElectricalLoadType.MotorSoftStarted)
            {
                return GetI2tStartupConditionForMotorStarter();
            }
            // The overload class is compared as an integer. For example, class 20 with
            // starting-current factor 6 and load current 10 A gives (6·10)²·20 = 72000, while
            // class 10 or below returns null.
            if (m_Feeder.OverloadClass.ToInt() > 10)
            {
                return GetI2tFactorStartupConditionInternal(LoadGroupHelper.GetStartingCurrentFactor(m_Feeder.AssociatedLoad), m_Feeder.OverloadClass.ToInt(), m_Feeder.AssociatedLoad.Current.AsDouble());
            }

            return null;
        }

        internal override double GetShortCircuitTripCurrent()
        {
            // Delegates to the GetShortCircuitTripCurrent helper with the feeder, the data
            // provider and the validator's curve data, and returns the value in amperes.
            return Siemens.Dalrilin.CPD.Product.GetShortCircuitTripCurrent.Get(m_Feeder, m_DataProvider, m_CurveDataValidator.CurveData).GetDouble(Cyravex.Shared.Units.Unit.Ampere);
        }

        private void InitCurveData()
        {
            if (m_Infeed != null)
            {
                // Curve selection uses the minimum of the nominal voltage range, while the
                // single-pole short circuit in the base uses the maximum.
                var nominalInfeedVoltage = m_Infeed.ElectricalNet.NominalVoltage.Minimum.GetInt(Unit.Volt);
                m_CurveDataValidator = new CurveDataValidator(Configuration, nominalInfeedVoltage);
            }
        }

        /// <summary>
        /// The real starting time is read from the soft starter's app container by element id, and
        /// the starting factor is its relative starting-current limit. For example, a factor of 3,
        /// a rated current of 20 A and a time of 500 give (3·20)²·500 = 1800000.
        /// </summary>
        private double? GetI2tStartupConditionForMotorStarter()
        {
            var motorState = m_Feeder.AssociatedLoad.StsSimulationState.MotorState;
            var applicationParameters = m_Feeder.AssociatedLoad.StsSimulationState.ApplicationParameters;
            var stsAppContainer = m_Feeder.AssociatedLoad.StsAppContainer;
            var ratedCurrentOfMotor = motorState.RatedCurrent;
            var timeInMilliseconds = stsAppContainer.GetNumericElementValue(Siemens.Dalrilin.CPD.Common.Constants.SoftStarter_ElementId_RealStartingTime);

            var startingFactor = applicationParameters.CurrentLimiting.RelativeStartingCurrentLimit;
            // Inclusive threshold of 10 through the IsEqual and IsGreater helpers; shorter times
            // return null and add no start-up value.
            if (timeInMilliseconds.IsEqual(10) || timeInMilliseconds.IsGreater(10))
            {
                return GetI2tFactorStartupConditionInternal(startingFactor, timeInMilliseconds, ratedCurrentOfMotor);
            }

            return null;
        }

        private static double GetI2tFactorStartupConditionInternal(double startingFactor, double startupTime, double ratedCurrentOfMotor)
        {
            return Math.Pow(startingFactor * ratedCurrentOfMotor, 2) * startupTime;
        }

        private double GetI2tFactorThroughCurveData()
        {
            var shortCircuitCurrent = 0d;
            if (m_Feeder.AssociatedLoad.IsSinglePhaseLoad())
            {
                shortCircuitCurrent = GetSinglePoleMaxProspectiveShortCircuit();
            }
            else
            {
                shortCircuitCurrent = Get3PoleMaxProspectiveShortCircuit();
            }
            // The let-through curve may be null, and the ?. operator passes that null on to
            // I2tFactorIec.Get.
            return I2tFactorIec.Get(m_CurveDataValidator.CurveData.LetThroughEnergy?.Curve, shortCircuitCurrent);
        }
    }
}
