/*
 * Supplies the printable data for one axis: overview tables for motion control, product
 * certificates and safety functions, a mechanics state icon, grouped status-message notes, and
 * power-unit and regenerative-braking texts. Each getter reads from the axis adapter, the project
 * adapter or the portfolio-selection database adapter, and turns text ids into display text
 * through the base class's format helper. The axis adapter is fixed at construction, so one
 * instance serves a single axis. Most overview getters catch NullReferenceException, log it and
 * return null, so callers must accept a null table or state as well as an empty one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.CommonUIPrinting.PortfolioSelection;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Desktop.Common.Infrastructure.PrintingModule.Interfaces;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons.CommonUIPrinting;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
namespace Desktop.Axis.Infrastructure.Printing;

public class AxisDataSource : BaseDataSource, IAxisDataSource, IBaseDataSource
{
	/// <summary>
	/// Every catch block in this class logs this same message, whichever overview section failed.
	/// </summary>
	private const string LogMessage = "NullReferenceException occurred in printing overview page";

	private readonly IReadOnlyProject _projectAdapter;

	private readonly IReadOnlyAxis _axisAdapter;

	private readonly IDBAdapterForPortfolioSelection _dBAdapterForPortfolioSelection;

	/// <summary>
	/// Read from the adapter on every access, not cached.
	/// </summary>
	public bool IsAxis4DriveSystem => _axisAdapter.IsAxis4DriveSystem();

	/// <summary>
	/// True only when the portfolio settings report the MultiAxis drive type.
	/// </summary>
	public bool IsMultiAxis => _axisAdapter.GetPortfolioSettings().GetAxisDriveType() == AxisDriveType.MultiAxis;

	public AxisDataSource(IReadOnlyProject projectAdapter, IReadOnlyAxis axisAdapter, IFormatHelper formatHelper, ISizerStatusCalculationService statusCalculationService, ISizerLogging sizerLogging, IDBAdapterForPortfolioSelection dBAdapterForPortfolioSelection)
		: base(formatHelper, statusCalculationService, sizerLogging)
	{
		_projectAdapter = projectAdapter;
		_axisAdapter = axisAdapter;
		_dBAdapterForPortfolioSelection = dBAdapterForPortfolioSelection;
	}

	public string GetName()
	{
		return _axisAdapter.Name;
	}

	/// <summary>
	/// Three outcomes: a header-only table when the axis has no motion control, two "not available"
	/// rows when the project cannot find the axis by id, otherwise the motion control name and the
	/// axis type text.
	/// </summary>
	public TableData GetMotionControlDataForOverview()
	{
		try
		{
			TableData tableData = new TableData
			{
				HeaderText = base.FormatHelper.GetTranslatedText("ID_Axis_MotionControl"),
				DataDictionary = new Dictionary<string, string>()
			};
			MotionControlInfo motionControlFromAxis = _projectAdapter.GetMotionControlFromAxis(_axisAdapter.Id);
			if (motionControlFromAxis == null)
			{
				return tableData;
			}
			// The axis is looked up again through the project by id, so an axis the project no
			// longer holds takes the "not available" branch.
			IReadOnlyAxis axis = _projectAdapter.GetAxis(_axisAdapter.Id);
			if (axis == null)
			{
				tableData.DataDictionary.Add(base.FormatHelper.GetTranslatedText("ID_AssignAxis"), base.FormatHelper.GetTranslatedText("ID_NotAvailable"));
				tableData.DataDictionary.Add(base.FormatHelper.GetTranslatedText("ID_DefineAxisType"), base.FormatHelper.GetTranslatedText("ID_NotAvailable"));
				return tableData;
			}
			AxisType? axisType = axis.GetAxisType();
			// A missing or unlisted axis type comes back as the translated "value not available"
			// text.
			string axisTypeText = AxisDataSourceHelper.GetAxisTypeText(base.FormatHelper, axisType);
			tableData.DataDictionary.Add(base.FormatHelper.GetTranslatedText("ID_AssignAxis"), motionControlFromAxis.Name);
			tableData.DataDictionary.Add(base.FormatHelper.GetTranslatedText("ID_DefineAxisType"), axisTypeText);
			return tableData;
		}
		catch (NullReferenceException e)
		{
			base.SizerLogging.GetLogger("AxisDataSource")?.Error(e, LogMessage);
			// Null marks a failure, as distinct from the header-only table returned when there is
			// no motion control.
			return null;
		}
	}

	/// <summary>
	/// Messages are collected from the axis parts, grouped, turned into device messages and then
	/// into item notes; the same 96.0 value goes to both generation steps.
	/// </summary>
	public DeviceStatusMessagesData GetAllDeviceStatusMessages(IReadOnlyAccessor accessor)
	{
		DeviceStatusMessagesData deviceStatusMessagesData = new DeviceStatusMessagesData
		{
			DetailsLabel = base.FormatHelper.GetTranslatedText("ID_Printing_ProjectPlanningNotes")
		};
		IList<StatusMessage>[] messageGroups = Desktop.Common.Infrastructure.PrintingModule.Helpers.DataSourceHelper.GroupMessages(AxisDataSourceHelper.CollectMessages(accessor, _projectAdapter, base.StatusCalculationService).ToList());
		deviceStatusMessagesData.MessageList = Desktop.Common.Infrastructure.PrintingModule.Helpers.DataSourceHelper.GenerateItemNotes(Desktop.Common.Infrastructure.PrintingModule.Helpers.DataSourceHelper.GenerateDeviceMessages(messageGroups, 96.0, base.FormatHelper), accessor, 96.0, base.FormatHelper).ToList();
		// With no notes the label is cleared, so the caller gets a null label instead of a heading
		// over an empty list.
		if (deviceStatusMessagesData.MessageList.Count == 0)
		{
			deviceStatusMessagesData.DetailsLabel = null;
		}
		return deviceStatusMessagesData;
	}

	public TableData GetProductCertificateDataForOverview()
	{
		try
		{
			// The selected certificate flags are split into a list; only certificates in the short
			// list are kept, in the short list's order, so selected flags not in that list are
			// dropped.
			List<ProductCertificates> certFlags = EnumHelpers.GetValues(_axisAdapter.GetPortfolioSettings().GetProductCertificates());
			List<string> certificateNames = (from x in CountryPreselectionConstants.ProductCertificatesShortList.Where((KeyValuePair<ProductCertificates, string> x) => certFlags.Contains(x.Key))
				select base.FormatHelper.GetTranslatedText(x.Value)).ToList();
			// For example, two matching certificates give "A, B"; none give an empty string, and
			// then no row is added.
			string value = string.Join(", ", certificateNames);
			// The certificates table and the safety table share the same header text; only the row
			// label differs.
			return GetTableDataFromString(value, "ID_PortfolioSelection_Country_Certificates_Standards");
		}
		catch (NullReferenceException e)
		{
			base.SizerLogging.GetLogger("AxisDataSource")?.Error(e, LogMessage);
			return null;
		}
	}

	public TableData GetSafetyFeaturesDataForOverview()
	{
		try
		{
			string value = _axisAdapter.GetPortfolioSettings().GetSafetyFunctions().ValuesAsStringWithDescription(true, ", ");
			return GetTableDataFromString(value, "ID_Technology_IntegratedSafety");
		}
		catch (NullReferenceException e)
		{
			base.SizerLogging.GetLogger("AxisDataSource")?.Error(e, LogMessage);
			return null;
		}
	}

	/// <summary>
	/// The header is always the certificates text whatever textId is; the row is added only for a
	/// value that is not blank or whitespace.
	/// </summary>
	private TableData GetTableDataFromString(string value, string textId)
	{
		TableData result = new TableData
		{
			HeaderText = base.FormatHelper.GetTranslatedText("ID_Printing_Certificates"),
			DataDictionary = new Dictionary<string, string>()
		};
		if (!string.IsNullOrWhiteSpace(value))
		{
			result.DataDictionary.Add(base.FormatHelper.GetTranslatedText(textId), value);
		}
		return result;
	}

	/// <summary>
	/// Null when the accessor is null, when it has no group whose GroupTypeId property equals the
	/// load container type id string, or when that group holds no device whose type id is in the
	/// load device id list.
	/// </summary>
	public OverallState GetMechanicsStateForOverview(IReadOnlyAccessor accessor)
	{
		if (accessor == null)
		{
			return null;
		}
		// The group type is matched by object equality with the id's string form, so the property
		// must hold that exact string.
		IReadOnlyGroup readOnlyGroup = ((IReadOnlyGroup)(IReadOnlyExtensibleGroup)accessor).GetGroups().FirstOrDefault((IReadOnlyGroup g) => Equals(((IReadOnlyPropertyContainer)g).GetProperty("GroupTypeId"), Guids4Plugin.LoadContainerGroupTypeId.ToString()));
		IReadOnlyDevice mechanics = readOnlyGroup?.GetDevices().FirstOrDefault((IReadOnlyDevice mech) => Guids4Plugin.LoadDeviceIds.Select((Guid x) => x.ToString()).Contains(mech.DeviceType.DeviceTypeId));
		if (mechanics == null)
		{
			return null;
		}
		try
		{
			// The icon is drawn by the format helper from the mechanics device and rendered to a
			// byte array.
			return new OverallState
			{
				HeaderText = base.FormatHelper.GetTranslatedText("ID_Printing_Overview_StateOfMechanics"),
				StateIcon = base.FormatHelper.RenderToByteArray(() => base.FormatHelper.FillStateIcon(mechanics), 96.0)
			};
		}
		catch (NullReferenceException e)
		{
			base.SizerLogging.GetLogger("AxisDataSource")?.Error(e, LogMessage);
			return null;
		}
	}

	/// <summary>
	/// Empty string when the axis has no converter or no base type series is selected; otherwise
	/// the description the database gives for that series id.
	/// </summary>
	public string GetPowerUnitTypeFromPortfolio()
	{
		Shared.Converter.Infrastructure.Adapter.Interfaces.Common.IReadOnlyConverter converter = _axisAdapter.GetConverter();
		if (converter == null)
		{
			return string.Empty;
		}
		int? selectedBaseTypeSeriesId = converter.GetSelectedBaseTypeSeriesId();
		if (!selectedBaseTypeSeriesId.HasValue)
		{
			return string.Empty;
		}
		return _dBAdapterForPortfolioSelection.GetPowerModuleDescriptionFromSeriesId(selectedBaseTypeSeriesId.Value);
	}

	/// <summary>
	/// A null answer from the database gives an empty string; false and true pick the
	/// non-regenerative and regenerative subheader texts.
	/// </summary>
	public string GetRegenerativeTextForCommonOverview()
	{
		int selectedFreqConvSeriesId = _axisAdapter.GetSelectedFreqConvSeriesId();
		bool? isRegenerativeBrakingSupported = _dBAdapterForPortfolioSelection.IsRegenerativeBrakingSupportedForSeriesId(selectedFreqConvSeriesId);
		if (!isRegenerativeBrakingSupported.HasValue)
		{
			return string.Empty;
		}
		if (!isRegenerativeBrakingSupported.Value)
		{
			return base.FormatHelper.GetTranslatedText("ID_PrintingNewGen_CommonOverview_SubHeader_NonRegenerative");
		}
		return base.FormatHelper.GetTranslatedText("ID_PrintingNewGen_CommonOverview_SubHeader_Regenerative");
	}

	/// <summary>
	/// Both interface members only forward to the base class implementations.
	/// </summary>
	TableData IBaseDataSource.GetPropertiesData(IReadOnlyAccessor accessor)
	{
		return base.GetPropertiesData(accessor);
	}

	OverallState IBaseDataSource.GetOverallState(IReadOnlyAccessor accessor)
	{
		return base.GetOverallState(accessor);
	}
}
