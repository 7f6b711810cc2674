using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;

namespace Siemens.Dalrilin.Sts.AppContainer.CpdInterface.MotorConfiguration
{
    /// <summary>
    /// Presents the motor section as bindable UI elements. It has a label, inputs for rating mode,
    /// power or current, poles and service factor, and a rated-torque output. Motor-manufacturing
    /// outputs follow: the MLFB text, a torque chart, and actual rated power, current and torque
    /// with relative breakdown and pull-up torques. Poles and service factor are lists here but
    /// enums on IMotorInputs.
    /// </summary>
    public interface IMotorSimulation
    {
        //Motor info header
        CpdTextInputElement MotorLabel { get; }

        //Input
        CpdBooleanInputElement IsAutoSelectionWrtRatedCurrent { get; }

        CpdNumericInputElement RatedPower { get; }

        CpdNumericInputElement RatedCurrent { get; }

        CpdListInputElement NumberOfPoles { get; }

        CpdListInputElement ServiceFactor { get; }

        //Output
        CpdNumericInputElement RatedTorque { get; }

        //Motor Manufacturing Output
        CpdTextInputElement MotorMlfb { get; }

        CpdChartElement SelectedMotorTorqueChart { get; }

        CpdNumericInputElement ActualRatedPower { get; }

        CpdNumericInputElement ActualRatedCurrent { get; }

        CpdNumericInputElement ActualRatedTorque { get; }

        CpdNumericInputElement ActualRelBreakDownTorque { get; }

        CpdNumericInputElement ActualRelPullupTorque { get; }
    }
}
