/*
 * Declares how motion profile charts are built for printing: each of its five methods turns the
 * same MotionProfileCurveProperties into one separate Chart, so every view comes from one curve
 * description.
 */
using Cyravex.Base.Ui.Controls;

namespace Desktop.Load.UI.PrintingNewGen
{
    public interface IMotionProfileCurveCreator
    {
        Chart CreateMotionProfileChart(MotionProfileCurveProperties curveProperties);

        Chart CreateFirstTransmissionChart(MotionProfileCurveProperties curveProperties);

        Chart CreateSecondTransmissionChart(MotionProfileCurveProperties curveProperties);

        Chart CreateMotorShaftChart(MotionProfileCurveProperties curveProperties);

        Chart CreateGearedMotorChart(MotionProfileCurveProperties curveProperties);
    }
}
