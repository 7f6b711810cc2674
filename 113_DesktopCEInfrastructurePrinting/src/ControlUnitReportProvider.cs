/*
 * Builds control unit reports for printing, one report result per printable source. For each
 * device it resolves a control unit data source for the general labels. It also resolves a
 * drive-cliq data source for the title, topology image and connections table, and merges both into
 * a ControlUnitReportObject. Services come from the base Resolver on every device. When the
 * Resolver or a factory is missing, the labels become null and the printing data falls back to a
 * default DQPrintingData instead of failing. GetPrintables from the base class decides which
 * sources are turned into reports.
 */
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Shared.Base.GuidPool;
using System;
using Cyravex.Plugin;
using System.Collections.Generic;

namespace Desktop.CE.Infrastructure.Printing
{
    public class ControlUnitReportProvider : ReportProviderBase
    {
        public override string ContentName => "ControlUnitData";
        public override string TemplatePath => this.BuildTemplatePath("Templates\\ControlUnit.dll");
        public override int Sorting => 170;
        public override string TextId => "ID_PrintDialog_Topology";
        protected override Guid TypeId => Guids4Plugin.ControlUnitDeviceTypeId;


        /// <summary>
        /// Each result carries only its own device as source, together with this provider's content
        /// name and template path.
        /// </summary>
        public override IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources)
        {
            List<IReportResult> results = new List<IReportResult>();

            foreach (IReadOnlyAccessor device in this.GetPrintables(sources))
            {
                ControlUnitReportObject reportObject = this.CreateReportObject(device);
                results.Add(new PrintReportResult(reportObject, this.ContentName, new IReadOnlyAccessor[] { device }, this.TemplatePath));
            }

            return results;
        }

        /// <summary>
        /// Both data sources are resolved again for each device. GeneralLabels stays null when no
        /// control unit data source is available.
        /// </summary>
        private ControlUnitReportObject CreateReportObject(IReadOnlyAccessor device)
        {
            IControlUnitDataSource dataSource = this.GetControlUnitDataSource();
            DQPrintingData printingData = this.GetDriveCliqPrintingData(device);

            ControlUnitReportObject reportObject = new ControlUnitReportObject()
            {
                Title = printingData.Title,
                GeneralLabels = dataSource?.GetGeneralLabels(device),
                IsImageFilled = printingData.IsTopologyImageFilled,
                Image = printingData.TopologyImage,
                Table = printingData.ConnectionsTable,
            };
            

            return reportObject;
        }

        /// <summary>
        /// Null when there is no Resolver or the factory cannot be resolved; CreateReportObject
        /// copes with that through its null-conditional.
        /// </summary>
        private IControlUnitDataSource GetControlUnitDataSource()
        {
            if (this.Resolver == null)
            {
                return null;
            }

            return this.Resolver.Resolve<IControlUnitDataSourceFactory>()?.GetControlUnitDataSource();
        }

        /// <summary>
        /// A null device or unresolved factory gives an empty DQPrintingData, so CreateReportObject
        /// can always read its members without a null check.
        /// </summary>
        private DQPrintingData GetDriveCliqPrintingData( IReadOnlyAccessor device)
        {
            IDriveCliqDataSourceFactory driveCliqDataSourceFactory =
                base.Resolver?.Resolve<IDriveCliqDataSourceFactory>();
            if (device == null || driveCliqDataSourceFactory == null)
            {
                return new DQPrintingData();
            }

            return driveCliqDataSourceFactory.GetDriveCliqDataSource(device).GetPrintingData();
        }
    }
}
