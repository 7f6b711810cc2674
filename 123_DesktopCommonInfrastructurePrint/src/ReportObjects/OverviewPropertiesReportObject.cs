/*
 * Defines the overview modes and the overview report. The report gathers mechanics, motion
 * profile, inertia, motor, converter, certificate, safety feature and motion control data, along
 * with a mechanics state and a motor output chart. Mode is a plain int. The report is filled only
 * when the common fields and every data section are set. The motor output chart and the mode are
 * the only members left out of that check.
 */
using Desktop.Common.Infrastructure.Commons.Printing;

namespace Desktop.Common.Infrastructure.PrintingModule.ReportObjects
{
    public enum OverviewMode
    {
        Mechanics,
        NoMechanics
    }

    public class OverviewPropertiesReportObject : ReportObjectBase
    {
        public MechanicsData MechanicsData { get; init; }
        public TableData MotionProfileData { get; init; }
        public PrintableTable<ParameterRow> InertiaData { get; init; }
        public MotorOverviewData MotorData { get; init; }
        public ConverterOverviewData ConverterData { get; init; }
        public TableData CertificatesData { get; init; }
        public TableData SafetyFeaturesData { get; init; }
        public OverallState MechanicsState { get; init; }
        public TableData MotionControl { get; init; }
        public ChartData MotorOutputChart { get; init; }
        public int Mode { get; init; }

        public override bool IsFilled =>
            base.IsFilled &&
            MechanicsData is not null &&
            MotionProfileData is not null &&
            InertiaData is not null &&
            MotorData is not null &&
            ConverterData is not null &&
            CertificatesData is not null &&
            SafetyFeaturesData is not null &&
            MechanicsState is not null &&
            MotionControl is not null;
    }
}
