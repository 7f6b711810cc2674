/*
 * Provides the message-center print page for axis groups: it is never preselected and builds one
 * print result per printable source. Each result carries general labels, status messages and
 * overall state taken from an axis data source resolved through the factory.
 */
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.PrintingModule;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces.Factories;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Cyravex.Plugin;
using System;
using System.Collections.Generic;
namespace Desktop.Axis.Infrastructure.Printing;

public sealed class MessageCenterReportProvider : GroupReportProviderBase
{
	public override int Sorting => 101;

	public override string TextId => "ID_PrintDialog_MessageCenter";

	protected override Guid TypeId => AxisGroupType.AxisGroupTypeId;

	public override string ContentName => "MessageCenterData";

	public override string TemplatePath => BuildTemplatePath("Templates\\MessageCenter_NewGen.dll");

	public override bool IsDefaultSelected(IEnumerable<IReadOnlyAccessor> sources)
	{
		return false;
	}

	/// <summary>
	/// Each printable gets its own report object and a result whose source array holds only that
	/// printable.
	/// </summary>
	public override IEnumerable<IReportResult> CreateResults(IEnumerable<IReadOnlyAccessor> sources)
	{
		List<IReportResult> list = new List<IReportResult>();
		foreach (IReadOnlyAccessor printable in GetPrintables(sources))
		{
			IReportObject extraData = CreateReportObject(printable);
			list.Add(new PrintReportResult(extraData, ContentName, new IReadOnlyAccessor[1] { printable }, TemplatePath));
		}
		return list;
	}

	/// <summary>
	/// Null when the device or the resolver is missing, or when resolving the factory gives null;
	/// otherwise a new data source for the device's id.
	/// </summary>
	private IAxisDataSource GetDataSource(IReadOnlyAccessor device)
	{
		if (device == null || base.Resolver == null)
		{
			return null;
		}
		return base.Resolver.Resolve<IAxisDataSourceFactory>()?.GetAxisDataSource(device.Id);
	}

	/// <summary>
	/// A null data source leaves all three properties null through the null-conditional calls, but
	/// a report object is still returned.
	/// </summary>
	private IReportObject CreateReportObject(IReadOnlyAccessor device)
	{
		IAxisDataSource dataSource = GetDataSource(device);
		return new ReportObjectBase
		{
			GeneralLabels = ((IBaseDataSource)dataSource)?.GetGeneralLabels(device),
			DeviceStatusMessages = dataSource?.GetAllDeviceStatusMessages(device),
			OverallState = ((IBaseDataSource)dataSource)?.GetOverallState(device)
		};
	}
}
