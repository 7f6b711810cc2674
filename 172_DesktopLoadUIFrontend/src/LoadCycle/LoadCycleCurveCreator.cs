/*
 * Configures the chart creator for load-cycle curves with a minimum distance of 0.5 and two Y axes
 * keyed by curve text id: speed on Y0 in rpm and torque on Y1 in newton meters. Each read of
 * AxisYLabels builds a new dictionary.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Frontend.ChartControl;
using Cyravex.Base.Ui.Controls;

namespace Desktop.Load.UI.Frontend.LoadCycle
{
    public class LoadCycleCurveCreator : ChartCreator
    {
        public override double MinDistance => 0.5;

        public override Dictionary<string, AxisLabel> AxisYLabels => new Dictionary<string, AxisLabel>()
        {
            {
                "ID_LoadCycle_Curve_Speed_Discretized",
                new AxisLabel {
                    AssociatedAxis = "Y0",
                    LabelId = "ID_LoadCycle_Curve_Curve_Axis_Speed",
                    UnitId = "ID_rpm"}
            },
            {
                "ID_LoadCycle_Curve_Torque_Discretized",
                new AxisLabel {
                    AssociatedAxis = "Y1",
                    LabelId = "ID_LoadCycle_Curve_Curve_Axis_Torque",
                    UnitId = "ID_NewtonMeters"}
            }
        };
    }
}
