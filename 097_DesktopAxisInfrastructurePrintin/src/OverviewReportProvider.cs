/*
 * Provides the overview dimensioning report for axis groups and produces one print result per
 * printable source. CreateResults walks the printables supplied by the base class, builds a report
 * object for each by calling every section getter of the overview data source resolved for that
 * device, and wraps it with the content name and template path. The data source comes from
 * IOverviewDataSourceFactory, resolved through Resolver and keyed by the device id.
 */
using System;
using System.Collections.Generic;
using Desktop.Axis.PlugIn.Types;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Cyravex.Plugin;
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;

namespace Desktop.Axis.Infrastructure.Printing
{
    public class OverviewReportProvider : GroupReportProviderBase
    {
        public override int Sorting => 100;
        public override string TextId => "ID_PrintingDialog_Dimensioning_Documentation";
        protected override Guid TypeId => AxisGroupType.AxisGroupTypeId;

        public override string ContentName => "OverviewPropertiesData";

        public override string TemplatePath => BuildTemplatePath("Templates\\OverviewProperties_NewGen.dll");

        public override IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources)
        {
            var results = new List<IReportResult>();

            // Each printable becomes its own result, so n printables give n separate reports.
            foreach (var printable in GetPrintables(sources))
            {
                var reportObject = CreateReportObject(printable);

                // The result's source array holds only this one printable, tying each report to a
                // single device.
                results.Add(new PrintReportResult(reportObject, ContentName, new[] { printable }, TemplatePath));
            }

            return results;
        }

        private IReportObject CreateReportObject(IReadOnlyAccessor device)
        {
            var dataSource = GetDataSource(device);

            // When no data source can be resolved, every section is null and the mode falls back
            // to the layout without mechanics.
            return new OverviewPropertiesReportObject
            {
                GeneralLabels = dataSource?.GetGeneralLabels(device),
                SpecialProductProperties = dataSource?.GetPropertiesData(device),
                OverallState = dataSource?.GetOverallState(device),
                MechanicsData = dataSource?.GetMechanicsData(),
                MotionProfileData = dataSource?.GetMotionProfileData(),
                InertiaData = dataSource?.GetInertiaData(),
                MechanicsState = dataSource?.GetMechanicsState(device),
                MotorData = dataSource?.GetMotorDriveData(),
                ConverterData = dataSource?.GetConverterData(),
                CertificatesData = dataSource?.GetProductCertificateData(),
                MotionControl = dataSource?.GetMotionControlData(),
                SafetyFeaturesData = dataSource?.GetSafetyFeaturesData(),
                MotorOutputChart = dataSource?.GetMotorOuptutChart(),
                Mode = (int)((dataSource?.HasMechanicalSystem ?? false) ? OverviewMode.Mechanics : OverviewMode.NoMechanics)
            };
        }

        /// <summary>
        /// Returns null when the device is null, when no Resolver is set, or when the factory
        /// cannot be resolved; CreateReportObject then builds an object with every section null.
        /// </summary>
        private IOverviewDataSource GetDataSource(IReadOnlyAccessor device)
        {
            if (device == null || Resolver == null)
            {
                return null;
            }

            return Resolver.Resolve<IOverviewDataSourceFactory>()
                           ?.GetOverviewDataSource(device.Id);
        }
    }
}
