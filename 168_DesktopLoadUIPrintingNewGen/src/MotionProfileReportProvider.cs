/*
 * Turns printable motion profile devices into print report results. CreateResults walks the
 * printables that GetPrintables yields from the sources. For each one it finds the device's data
 * source through the resolver and copies labels, table data, states, charts and the braking ramp
 * image into a MotionProfileReportObject. Every result carries this provider's content name and
 * template path.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Cyravex.Plugin;
using Desktop.Load.PlugIn.Types;

namespace Desktop.Load.UI.PrintingNewGen
{
    public class MotionProfileReportProvider : ReportProviderBase
    {
        public override string ContentName => "MotionProfileDevicePropertiesData";

        public override string TemplatePath => BuildTemplatePath("Templates\\MotionProfileDeviceProperties_NewGen.dll");

        public override int Sorting => 130;

        public override string TextId => "ID_PrintDialog_MotionProfile";

        protected override Guid TypeId => MotionProfileDeviceType.SizerDeviceTypeId;

        /// <summary>
        /// Produces exactly one result per printable, in the order they are yielded, and each
        /// result lists only its own printable as its source; no printables gives an empty list.
        /// </summary>
        public override IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources)
        {
            var reportResults = new List<IReportResult>();

            foreach (var printable in GetPrintables(sources))
            {
                var reportObject = CreateReportObject(printable);
                var printReportResult = new PrintReportResult(reportObject, ContentName, new[] {printable}, TemplatePath);
                
                reportResults.Add(printReportResult);
            }

            return reportResults;
        }

        /// <summary>
        /// When no data source is found, every property stays null because each read uses the
        /// null-conditional operator, and the object is still returned. Each chart is fetched by
        /// its own fixed string key.
        /// </summary>
        private IReportObject CreateReportObject(IReadOnlyAccessor device)
        {
            var motionProfileDataSource = GetDataSource(device);

            var motionProfileReportObject = new MotionProfileReportObject
            {
                GeneralLabels = motionProfileDataSource?.GetGeneralLabels(device),
                TableLabels = motionProfileDataSource?.GetTableLabels(),
                SpecialProductProperties = motionProfileDataSource?.GetPropertiesData(device),

                TableData = motionProfileDataSource?.GetMotionProfileTableData(),
                OverallState = motionProfileDataSource?.GetOverallState(device),
                EmergencyStopByFreqConv = motionProfileDataSource?.GetEmergencyStopByConverter(),
                MotionProfileChart = motionProfileDataSource?.GetChartData("MotionProfile"),
                Transmission1Chart = motionProfileDataSource?.GetChartData(@"LoadTransmission1"),
                Transmission2Chart = motionProfileDataSource?.GetChartData(@"LoadTransmission2"),
                MotorOutputChart = motionProfileDataSource?.GetChartData(@"MotorOutput"),
                MotorGearOutputChart = motionProfileDataSource?.GetChartData(@"GearedMotorOutput"),
                BrakingRampImage = motionProfileDataSource?.GetBrakingRampImage()
            };

            return motionProfileReportObject;
        }

        /// <summary>
        /// Returns null for a null device, a missing Resolver, or an accessor that is not an
        /// IReadOnlyDevice. Otherwise the lookup uses the id of the parent of the device's group,
        /// not the device's own id, and an unresolved factory also yields null.
        /// </summary>
        private IMotionProfileDataSource GetDataSource(IReadOnlyAccessor device)
        {
            if (device == null || Resolver == null)
            {
                return null;
            }

            if (device is not IReadOnlyDevice iReadOnlyDevice)
            {
                return null;
            }

            var parentGroup = iReadOnlyDevice.GetGroup().GetParent();

            var dataSourceFactory = Resolver.Resolve<IMotionProfileDataSourceFactory>();
            return dataSourceFactory?.GetMotionProfileDataSource(parentGroup.Id);

        }
    }
}
