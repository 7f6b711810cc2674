/*
 * Offers a ramp-up time report for axis groups in the print dialog, and it is not preselected.
 * CreateResults filters the sources through GetPrintables and asks GetDataSource for a report
 * object for each printable item. Each non-null object is wrapped with the content name, that
 * single item and the template path.
 */
using System;
using System.Collections.Generic;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.PrintingModule;
using Cyravex.Plugin;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.UI.Printing.RampUp;

public partial class RampUpGroupPropertiesProvider : GroupReportProviderBase
{
	public override string TemplatePath => BuildTemplatePath("Templates\\RampUpTimePrintTemplate.dll");

	public override string ContentName => "ReportObject";

	protected override Guid TypeId => AxisGroupType.AxisGroupTypeId;

	public IReadOnlyProject Project { get; set; }

	public override IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources)
	{
		List<IReportResult> reportResults = new List<IReportResult>();
		IEnumerable<IReadOnlyAccessor> printables = GetPrintables(sources);
		try
		{
			foreach (IReadOnlyAccessor item in printables)
			{
				// GetDataSource is called again for each item.
				Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces.IReportObject reportObject = GetDataSource().CollectReportData(item);
                if (reportObject != null)
                {
                    // A null report object is skipped, so an item can produce no result.
                    reportResults.Add(new PrintReportResult(reportObject, ContentName, new List<IReadOnlyAccessor> { item }, TemplatePath));
                }
            }
		}
		catch (InvalidCastException)
		{
			// An InvalidCastException from any item throws away the results already collected.
			// Other exceptions pass to the caller.
			return new List<IReportResult>();
		}

		return reportResults;
	}

	public override bool IsDefaultSelected(IEnumerable<IReadOnlyAccessor> sources)
	{
		return false;
    }

	public override int Sorting => 155;

	public override string TextId => "ID_PrintDialog_RampUp";
}
