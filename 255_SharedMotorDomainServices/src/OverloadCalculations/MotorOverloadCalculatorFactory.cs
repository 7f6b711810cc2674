/*
 * Picks the overload calculator that matches the configured check method. The constructor only
 * stores the inputs. CreateOverloadCalculator then tests SinamicsModel1, MiControl and IDT_K4 in
 * turn. It builds a calculator only when the currents, time step and motor I0 are non-null and
 * that method's own input set reports HasAllValues. In every other case it returns an
 * EmptyMotorOverloadCalculator, so the caller always gets an object whose CalculateOverload can be
 * called.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums;

namespace Shared.Motor.DomainServices.OverloadCalculations
{
    public class MotorOverloadCalculatorFactory : IMotorOverloadCalculatorFactory
    {
        private OverloadCheckMethod CheckMethod { get; }
        private IReadOnlyList<double> Currents { get; }
        private double? DeltaT { get; }
        private double? MotorI0 { get; }

        private OverloadCalcInputSinamicsModel1 SinamicsModel1Data { get; }
        private OverloadCalcInputMiControl MiControlData { get; }
        private OverloadCalcInputIdtK4 K4Data { get; }
        
        public MotorOverloadCalculatorFactory(OverloadCheckMethod checkMethod,
            IReadOnlyList<double> currents, double? deltaT, double? motorI0, 
            OverloadCalcInputSinamicsModel1 sinamicsModel1Data, OverloadCalcInputMiControl miControlData, 
            OverloadCalcInputIdtK4 k4Data)
        {
            CheckMethod = checkMethod;
            Currents = currents;
            DeltaT = deltaT;
            MotorI0 = motorI0;
            SinamicsModel1Data = sinamicsModel1Data;
            MiControlData = miControlData;
            K4Data = k4Data;
        }

        /// <summary>
        /// Each branch unwraps nullable values with .Value, so the null checks and the HasAllValues
        /// call must stay ahead of the constructor call in the same condition. DeltaT is passed on
        /// still nullable.
        /// </summary>
        public IMotorOverloadCalculator CreateOverloadCalculator()
        {
            if (CheckMethod == OverloadCheckMethod.SinamicsModel1 && Currents != null && DeltaT != null 
                && MotorI0 != null && SinamicsModel1Data.HasAllValues())
            {
                return new OverloadCalculatorSinamicsModel1(Currents, DeltaT,
                    SinamicsModel1Data.TimeConstant.Value, MotorI0.Value,
                    SinamicsModel1Data.MotorMaxT.Value, SinamicsModel1Data.EnvironmentOrCoolantTemp);
            }

            if (CheckMethod == OverloadCheckMethod.MiControl && Currents != null && DeltaT != null 
                && MotorI0 != null && MiControlData.HasAllValues())
            {
                return new OverloadCalculatorMiControl(Currents, DeltaT, MotorI0.Value,
                    MiControlData.IMaxMotor.Value, MiControlData.MaxCurrentTimeConstant.Value);
            }

            if (CheckMethod == OverloadCheckMethod.IDT_K4 && Currents != null && DeltaT != null
                && MotorI0 != null && K4Data.HasAllValues())
            {
                return new OverloadCalculatorIdtK4(Currents, DeltaT,
                    MotorI0.Value, K4Data.IMaxMotor.Value, K4Data.HeatingFactor.Value, K4Data.CoolingFactor.Value);
            }

            // Reached for an unmatched method or for any missing input; this calculator reports
            // Irrelevant.
            return new EmptyMotorOverloadCalculator();
        }
    }
}
