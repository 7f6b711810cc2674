/*
 * Builds a single common-overview print report for a top-level group when the selected sources
 * include a sizer-type group or a device of one of the listed sizer device types. CreateResults
 * calls GetPrintables to filter the sources. When exactly one printable remains, it builds a
 * report object whose labels, overall state and axis data come from a data source resolved through
 * Resolver on every call. If no data source factory resolves, the report object is still created,
 * with null fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Desktop.Common.PlugIn.Types;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Converter.PlugIn.Types.LineModule;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Desktop.Load.PlugIn.Types;
using Desktop.Motor.PlugIn.Types;
using Desktop.Motor.PlugIn.Types.Alien;
using Cyravex.Plugin;

namespace Desktop.Project.Infrastructure.Printing
{
    public class CommonOverviewReportProvider : GroupReportProviderBase
    {
        #region IReportProvider implementation

        public override string ContentName => "CommonOverviewData";

        public override string TemplatePath => BuildTemplatePath("Templates\\CommonOverview.dll");

        public override int Sorting => 99;

        public override string TextId => "ID_PrintDialog_CommonOverview";

        /// <summary>
        /// Reading TypeId throws NotSupportedException; this provider selects its sources through
        /// the sizer checks in GetPrintables.
        /// </summary>
        protected override Guid TypeId => throw new NotSupportedException();

        /// <summary>
        /// The iterator yields the twelve sizer device type IDs afresh on each enumeration, so
        /// Contains in GetPrintables walks the whole list again for every device it tests.
        /// </summary>
        private IEnumerable<Guid> SizerDeviceTypeIds
        {
            get
            {
                yield return DriveSystemDeviceType.SizerDeviceTypeId;
                yield return RotaryMotorDeviceType.SizerDeviceTypeId;
                yield return AlienMotorDeviceType.SizerDeviceTypeId;
                yield return FrequencyConverterDeviceType.SizerDeviceTypeId;
                yield return LineModuleDeviceType.SizerDeviceTypeId;
                yield return MotorModuleDeviceType.SizerDeviceTypeId;
                yield return MotionProfileDeviceType.SizerDeviceTypeId;
                yield return ConstantLoadDeviceType.SizerDeviceTypeId;
                yield return LoadCharacteristicDeviceType.SizerDeviceTypeId;
                yield return LoadCycleDeviceType.SizerDeviceTypeId;
                yield return LoadCycleImportDeviceType.SizerDeviceTypeId;
                yield return MechanicalDataDeviceType.SizerDeviceTypeId;
            }
        }

        public override IEnumerable<IReadOnlyAccessor> GetPrintables(IEnumerable<IReadOnlyAccessor> sources)
        {
            List<IReadOnlyAccessor> printables = [];

            bool containsGroupWithSizerType = sources.OfType<IReadOnlyExtensibleGroup>().Any(d => d.Type is ISizerGroup);
            // Device type IDs are held as strings; any ID that fails Guid.TryParse simply counts
            // as a non-sizer device rather than throwing.
            bool containsSizerDevice = sources.OfType<IReadOnlyDevice>().Any(d => Guid.TryParse(d.DeviceType.DeviceTypeId, out Guid guid) && SizerDeviceTypeIds.Contains(guid));

            // if no group or device exists then remove it because the root is now invalid
            IReadOnlyGroup? root = sources.OfType<IReadOnlyGroup>().FirstOrDefault();
            // A printable is added only when the first group found has no parent and at least one
            // sizer group or sizer device is present. Otherwise the empty list is returned and
            // CreateResults produces no report.
            if (root != null && root.GetParent() == null && (containsGroupWithSizerType || containsSizerDevice))
            {
                printables.Add(sources.First());
            }

            return printables;
        }

        public override IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources)
        {
            List<IReportResult> results = [];

            IEnumerable<IReadOnlyAccessor>? printables = GetPrintables(sources);

            // only handle one input at a time
            if (printables != null && printables.Count() == 1)
            {
                // GetPrintables adds at most one item, so this branch runs only when all of its
                // conditions held.
                IReadOnlyAccessor root = printables.First();

                IReportObject reportObject = CreateReportObject(root);
                // The result pairs the report object with the content name and template path, and
                // lists the root as its only source.
                results.Add(new PrintReportResult(reportObject, ContentName, [root], TemplatePath));
            }

            return results;
        }


        /// <summary>
        /// The device is checked only for null; the factory call takes no arguments, so the
        /// returned data source is not tied to this device.
        /// </summary>
        private ICommonOverviewDataSource? GetDataSource(IReadOnlyAccessor? device)
        {
            if (Resolver == null || device == null)
            {
                return null;
            }

            return Resolver.Resolve<ICommonOverviewDataSourceFactory>()?.GetCommonOverviewDataSource();
        }

        private IReportObject CreateReportObject(IReadOnlyAccessor? device)
        {
            ICommonOverviewDataSource? dataSource = GetDataSource(device);

            // With a null data source all three properties stay null. GetAllAxisData takes no
            // device, so the axis data does not depend on the root passed in.
            CommonOverviewReportObject reportObject = new()
            {
                GeneralLabels = dataSource?.GetGeneralLabels(device),
                OverallState = dataSource?.GetOverallState(device),
                AxesInformationData = dataSource?.GetAllAxisData()
            };

            return reportObject;
        }

        #endregion
    }
}
