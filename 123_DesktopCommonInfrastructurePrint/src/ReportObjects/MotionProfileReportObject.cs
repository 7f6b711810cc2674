/*
 * Motion profile report holding a list of profile tables and their labels, an emergency stop
 * parameter table, five charts and a braking ramp image. The five charts are the motion profile,
 * two transmissions, geared motor output and motor output. Only the tables, the labels and the
 * motion profile chart join the filled check. The other charts, the emergency stop data and the
 * image may therefore stay null.
 */
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.MotionProfileProxyClasses;

using System.Collections.Generic;

namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects
{
    public sealed class MotionProfileReportObject : ReportObject
    {
        public List<MotionProfileTableData> TableData { get; init; }
        public AdditionalLabelsData TableLabels { get; init; }
        public PrintableTable<ParameterRow> EmergencyStopByFreqConv { get; init; }
        public ChartData MotionProfileChart { get; init; }
        public ChartData Transmission1Chart { get; init; }
        public ChartData Transmission2Chart { get; init; }
        public ChartData MotorGearOutputChart { get; init; }
        public ChartData MotorOutputChart { get; init; }
        public byte[] BrakingRampImage { get; init; }
        public override bool IsFilled => base.IsFilled && OverallState != null && TableData != null && TableLabels != null && MotionProfileChart != null;
    }
}
