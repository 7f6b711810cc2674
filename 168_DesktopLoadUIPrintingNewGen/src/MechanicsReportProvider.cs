/*
 * Produces one mechanics print result for each printable device. For every device it gets a data
 * source for the parent group through the resolver's factory. It then copies the general labels,
 * mechanics data and overall state into a report object tied to the mechanics template. When no
 * data source is found, the report object is still created, with its three fields null.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Desktop.Load.PlugIn.Types;
using Cyravex.Plugin;

namespace Desktop.Load.UI.PrintingNewGen
{
    public class MechanicsReportProvider : ReportProviderBase
    {
        public override string ContentName => "MechanicsPropertiesData";
        public override string TemplatePath => BuildTemplatePath(@"Templates\MechanicalDataDeviceProperties.dll");
        public override int Sorting => 125;
        public override string TextId => "ID_PrintDialog_Mechanics";
        protected override System.Guid TypeId => MechanicalDataDeviceType.SizerDeviceTypeId;

        /// <summary>
        /// Each printable source becomes its own result holding only that source; an empty input
        /// gives an empty list.
        /// </summary>
        public override IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources)
        {
            var reportResults = new List<IReportResult>();

            foreach (IReadOnlyAccessor source in GetPrintables(sources))
            {
                IReportObject reportObject = CreateReportObject(source);

                reportResults.Add(new PrintReportResult(reportObject, ContentName, new[] { source }, TemplatePath));
            }

            return reportResults;
        }

        private IReportObject CreateReportObject(IReadOnlyAccessor device)
        {
            var dataSource = GetDataSource(device);
            return new MechanicsReportObject
            {
                GeneralLabels = dataSource?.GetGeneralLabels(device),
                MechanicsData = dataSource?.GetMechanicsData(),
                MechanicsState = dataSource?.GetOverallState(device)
            };
        }

        /// <summary>
        /// Returns null for a null device, a missing resolver, an accessor that is not a device, or
        /// a factory the resolver does not return. The null-conditional calls in CreateReportObject
        /// then leave the fields null.
        /// </summary>
        private IMechanicalSystemDataSource GetDataSource(IReadOnlyAccessor device)
        {
            if (device == null || Resolver == null)
            {
                return null;
            }

            IReadOnlyDevice deviceObject = device as IReadOnlyDevice;
            if (deviceObject == null)
            {
                return null;
            }

            // The parent group's id is passed as the axis id the factory expects.
            IReadOnlyGroup parentGroup = deviceObject.GetGroup().GetParent();
            return Resolver
                .Resolve<IMechanicalSystemsDataSourceFactory>()
                ?.GetMechanicalSystemDataSource(parentGroup.Id);
        }
    }
}
