/*
 * Computes the RMS current of a synchronous motor at one load point, including the linear motors
 * assembled by CurrentCalculator4Linear. The torque-building current Iq comes from an injected
 * calculator. When the speed exceeds the entry speed reported by the voltage limit provider, a
 * field-weakening current Id is solved from the voltage equation. That solution is iterated
 * because the saturated d-axis inductance itself depends on Id. The result is sqrt(Iq² + Id²), and
 * Id stays 0 below the field-weakening range.
 */
using Shared.Motor.DomainServices.FieldWeakeningCalculations;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using System;

namespace Shared.Motor.DomainServices.CurrentCalculations
{
    /// <summary>
    /// Immutable parameter set for the synchronous segment calculator; a null series-reactor
    /// inductance makes any field-weakening calculation return null.
    /// </summary>
    public class CurrentCalculatorForOneSegmentForSyncMotorsInput
    {
        public CurrentCalculatorForOneSegmentForSyncMotorsInput(IVoltageLimitProvider voltageLimitProvider, double dcLinkVoltage, long numberOfPoles, 
                                                                double? inductanceOfSeriesReactor, double maxCurrent, double shortCircuitCurrent)
        {
            VoltageLimitProvider = voltageLimitProvider;
            DcLinkVoltage = dcLinkVoltage;
            NumberOfPoles = numberOfPoles;
            InductanceOfSeriesReactor = inductanceOfSeriesReactor;
            MaxCurrent = maxCurrent;
            ShortCircuitCurrent = shortCircuitCurrent;
        }

        public IVoltageLimitProvider VoltageLimitProvider { get; }

        public double DcLinkVoltage { get; }

        public long NumberOfPoles { get; }

        public double? InductanceOfSeriesReactor { get; }

        /// <summary>
        /// Caps Iq inside the field-weakening calculation and is passed to the inductance saturator
        /// as its reference current.
        /// </summary>
        public double MaxCurrent { get; }

        public double ShortCircuitCurrent { get; }
    }

    /// <summary>
    /// Calculator for one segment during load course
    /// </summary>
    public class CurrentCalculatorForOneSegmentForSyncMotors : ICurrentCalculatorForOneSegment
    {
        #region Fields

        private readonly CurrentCalculatorForOneSegmentForSyncMotorsInput _input;
        private readonly ITorqueBuildingCurrentCalculator _torqueBuildingCurrentCalculator;
        private readonly IInductanceSaturator _inductanceSaturator;

        #endregion

        public CurrentCalculatorForOneSegmentForSyncMotors(CurrentCalculatorForOneSegmentForSyncMotorsInput input,
                                                    ITorqueBuildingCurrentCalculator torqueBuildingCurrentCalculator, IInductanceSaturator inductanceSaturator)
        {
            _input = input;
            _torqueBuildingCurrentCalculator = torqueBuildingCurrentCalculator;
            _inductanceSaturator = inductanceSaturator;
        }

        #region Methods

        /// <summary>
        /// isTorqueOff is not used, so a stopped, torque-off segment is still computed like any
        /// other.
        /// </summary>
        public double? GetCurrentForSegment(double loadSpeedSigned, double loadTorqueSigned, bool isTorqueOff)
        {
            if (GetIqAndIdForSegment(loadSpeedSigned, loadTorqueSigned, out double externalCurrent, out double fieldWeakeningCurrent) == false)
                return null;
            return BuildResultCurrent(externalCurrent, fieldWeakeningCurrent);
        }

        /// <summary>
        /// Calculate the currents Iq externally related torque and Id for field weakening according to speed, kT and inductances per linear motor segment
        /// Both values "True rms" RMS Values
        /// </summary>
        /// <param name="loadSpeedSigned">Load speed (load point), just the value, sign is ignored</param>
        /// <param name="loadTorqueSigned">Load torque (load point), just the value, sign is ignored</param>
        private bool GetIqAndIdForSegment(double loadSpeedSigned, double loadTorqueSigned, out double currentFromTorque, out double fieldWeakeningCurrent)
        {
            
            // Out values start at 0 so that Id stays 0 when the point lies below the
            // field-weakening range.
            currentFromTorque = 0.0;
            fieldWeakeningCurrent = 0.0;
            if (_torqueBuildingCurrentCalculator == null || _input == null )
                return false;

            double loadSpeedAbsolute = Math.Abs(loadSpeedSigned);

            double loadTorqueAbsolute = Math.Abs(loadTorqueSigned);

            // Signed values go to the torque-building calculator; the absolute values are used
            // only for the field-weakening check and calculation.
            double? torqueBuildingCurrent = _torqueBuildingCurrentCalculator.GetTorqueBuildingCurrent(loadSpeedSigned, loadTorqueSigned);
            if (!torqueBuildingCurrent.HasValue)
                return false;
            
            // Wdg5010002
            currentFromTorque = torqueBuildingCurrent.Value;

            // Any failure in the Id calculation fails the whole segment; being outside the range
            // does not.
            if (IsInFieldWeakeningRange(loadTorqueAbsolute, loadSpeedAbsolute, currentFromTorque, _input.VoltageLimitProvider))
            {
                double? fieldWeakeningCurrentCalcResult = CalculateCurrentInFieldWeakeningRange(_input.InductanceOfSeriesReactor, (int)_input.NumberOfPoles, _input.DcLinkVoltage, loadSpeedAbsolute, currentFromTorque, _input.ShortCircuitCurrent);
                if (fieldWeakeningCurrentCalcResult == null)
                    return false;
                fieldWeakeningCurrent = fieldWeakeningCurrentCalcResult.Value;
            }
            return true; 
        }

        /// <summary>
        /// Vector sum, e.g. Iq 3 A and Id 4 A give 5 A.
        /// </summary>
        private static double BuildResultCurrent(double currentFromTorque, double fieldWeakeningCurrent)
        {
            return Math.Sqrt(currentFromTorque * currentFromTorque + fieldWeakeningCurrent * fieldWeakeningCurrent);
        }

        /// <summary>
        /// Reports false, not an error, when there is no provider or the provider gives no entry
        /// speed, so the Id part is skipped.
        /// </summary>
        internal static bool IsInFieldWeakeningRange(double loadTorqueAbsolute, double loadSpeedAbsolute, double iq, IVoltageLimitProvider voltageLimitProvider)
        {
            if (voltageLimitProvider == null)
                return false;
            
            double? voltageLimitedEntrySpeed = voltageLimitProvider.GetVoltageLimitEntrySpeed(loadTorqueAbsolute, iq);
            if (voltageLimitedEntrySpeed == null)
                return false;

            return loadSpeedAbsolute.IsGreater(voltageLimitedEntrySpeed.Value);
        }

        /// <summary>
        /// Solves Id for one point. Iq is capped at MaxCurrent only for this calculation, and the
        /// Iq reported by the caller stays uncapped because the parameter is a value copy.
        /// </summary>
        internal double? CalculateCurrentInFieldWeakeningRange(double? inductanceOfSeriesReactor, int numberOfPoles, double dcLinkVoltage, double loadSpeedAbsolute, double currentFromTorque, double shortCircuitCurrent)
        {
            // Formula: Wdg5010003
            // Boundary condition: I_RatedOperation = SQRT(Iq^2+Id^2)
            if (!inductanceOfSeriesReactor.HasValue)
                return null;

            if (currentFromTorque.IsGreater(_input.MaxCurrent))
            {
                currentFromTorque = _input.MaxCurrent;
            }
            
            // Example: 600 V DC link gives 600 / 2.449 × 0.976 ≈ 239.1 V.
            double maxVoltage = dcLinkVoltage / Math.Sqrt(6) * 0.976; // 0.976 für die Spannung über EMK, die von den um 30° versetzten Sternpunktseinspeisung erzeugt.


            double omega = GetOmega(loadSpeedAbsolute);

            // Lq depends only on Iq, so it is saturated once, outside the loop.
            double? lqSaturated = _inductanceSaturator.GetSaturatedLq(_input.MaxCurrent, currentFromTorque);
            if (lqSaturated == null)
                return null;

            // The series reactor inductance adds to both machine inductances before conversion to
            // reactance.
            double xLq = GetReactance(numberOfPoles, lqSaturated.Value + inductanceOfSeriesReactor.Value, omega);
            
            // Starts the iteration with Id = 0, i.e. unsaturated by Id.
            double? fieldWeakeningCurrent = 0;

            // id ergibt sich aus der Spannungsgleichung. Wg. implizit in X enthaltenener Sättigungsabhängigkeit kann nur iterativ vorgegangen werden. 
            // Die Tabellen konvergieren meist nach ca. 3 Durchgängen => Abbruch nach 5 erfolgt immer nach X = Xn-1. D.h. die Ergebnisse liegen evtl. 
            // 0.000001% außerhalb des Sättigungsintervalls, können aber wohl vernachlässigt werden.
            // => Funktion erledigt die beschriebene Iteration in Abhängigkeit von Strom und Spannung
            for (int i = 0; i <= 5; i++)
            {
                double? ldSaturated = _inductanceSaturator.GetSaturatedLd(_input.MaxCurrent, fieldWeakeningCurrent.Value);
                if (ldSaturated == null)
                    return null;
                double xLd = GetReactance(numberOfPoles, ldSaturated.Value + inductanceOfSeriesReactor.Value, omega);

                double? fieldWeakeningCurrent_recent = GetFieldWeakeningCurrent(maxVoltage, xLq, xLd, currentFromTorque, shortCircuitCurrent);

                if (fieldWeakeningCurrent_recent == null)
                    return null;

                // exit criteria
                if (fieldWeakeningCurrent.IsEqual(fieldWeakeningCurrent_recent))
                {
                    return fieldWeakeningCurrent;
                }

                fieldWeakeningCurrent = fieldWeakeningCurrent_recent;
            }

            // Without convergence, the estimate of the sixth pass is returned.
            return fieldWeakeningCurrent;
        }

        /// <summary>
        /// Treats speed as per minute, e.g. 3000 gives 2π · 3000 / 60 ≈ 314.16.
        /// </summary>
        internal static double GetOmega(double speed)
        {
            // Wdg5010004
            return 2 * Math.PI * speed / 60;
        }

        /// <summary>
        /// Calculation of reactance
        /// </summary>
        /// <param name="numberOfPoles">Number of motor poles </param>
        /// <param name="inductance">Inductance in [µH]</param>
        /// <param name="omega">Omega in [Hz]</param>
        /// <returns>Calculated reactance in [Ohm]</returns>
        internal static double GetReactance(long numberOfPoles, double inductance, double omega)
        {
            // Wdg5010004
            // result is in (Ohm)
            long numerOfPolePairs = numberOfPoles / 2;
            double inductanceInHenry = (inductance / 1000000);
            return numerOfPolePairs * inductanceInHenry * omega;
        }

        /// <summary>
        /// Id = Isc − sqrt(Umax² − (Xq·Iq)²) / Xd, with null for a zero Xd and both the radicand
        /// and the result clamped at 0. Example: Umax 239, Xq·Iq 125.66, Xd 1, Isc 250 give
        /// sqrt(57121 − 15790) ≈ 203.3, so Id ≈ 46.7 A.
        /// </summary>
        internal static double? GetFieldWeakeningCurrent(double maxVoltage, double reactanceTransverse, double reactanceLongitudinal, double currentFromTorque, double shortCircuitCurrent)
        {
            // Wdg5010003
            // result is in [A]

            if (reactanceLongitudinal.IsEqual(0))
            {
                return null;
            }

            double arg1 = Math.Pow(maxVoltage, 2) - Math.Pow(reactanceTransverse * currentFromTorque, 2);

            // When the q-axis voltage drop alone exceeds Umax, the root becomes 0 and Id equals
            // the short-circuit current.
            if (Math.Sign(arg1) == -1)
                arg1 = 0;

            double arg2 = Math.Sqrt(arg1);

            double fieldWeakeningCurrent = shortCircuitCurrent - arg2 / reactanceLongitudinal;

            // A negative Id means that no field weakening is needed, so it is clamped to 0.
            if (fieldWeakeningCurrent.IsLower(0))
            {
                fieldWeakeningCurrent = 0;
            }

            return fieldWeakeningCurrent;
        }
        #endregion
    }
}
