/*
 * Assembles the device-properties report for a motor or drive system. General labels, overall
 * state and the properties table are forwarded to a wrapped base collector. Report head, catalog,
 * configuration, dimensioning and mains-motor-at-converter data come from separately injected
 * collectors. Initialize prepares the base collector and, for device accessors, four of those
 * collectors; GetReport pulls one value from each into a single report object; Deinitialize tears
 * down the dimensioning and catalog collectors and the base collector.
 */
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.PrintingModule.ReportObjects.Interfaces;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Desktop.Motor.UI.Printing.DevicePropertiesReportObject;
using Cyravex.Plugin;

namespace Desktop.Motor.UI.Printing.DataCollector;

/// <summary>
/// Implements IBaseDataCollector itself, so it can be used wherever a base collector is expected
/// while adding the motor-specific report sections.
/// </summary>
public class MotorOrDriveSystemDataCollector : IBaseDataCollector
{
	/// <inheritdoc cref="IBaseDataCollector"/>
	private IBaseDataCollector BaseDataCollector { get; }
		
	public IDimensioningData DimensioningRelevantData { get; set; }

	public ICatalogData CatalogRelevantData { get; set; }

	public IConfigurationData ConfigurationRelevantData { get; set; }

	public IReportHeadData ReportHeadRelevantData { get; set; }

	public IMainsMotorAtConverterCatalogDataExtension MainsMotorAtConverterCatalogDataExtension { get; set; }
        
	/// <summary>
	/// Every dependency is stored as given with no null check, so a null argument only fails when
	/// the matching member is first used.
	/// </summary>
	public MotorOrDriveSystemDataCollector(IBaseDataCollector baseDataCollector, IReportHeadData reportHeadRelevantData, ICatalogData catalogRelevantData, IConfigurationData configurationRelevantData, IDimensioningData dimensioningRelevantData, IMainsMotorAtConverterCatalogDataExtension mainsMotorAtConverterCatalogData)
	{
		this.BaseDataCollector = baseDataCollector;
		this.DimensioningRelevantData = dimensioningRelevantData;
		this.CatalogRelevantData = catalogRelevantData;
		this.ConfigurationRelevantData = configurationRelevantData;
		this.ReportHeadRelevantData = reportHeadRelevantData;
		this.MainsMotorAtConverterCatalogDataExtension = mainsMotorAtConverterCatalogData;
	}
        

	/// <inheritdoc cref="IBaseDataCollector"/>
	public GeneralLabelsData? GetGeneralLabels(IReadOnlyAccessor accessor, CultureInfo? culture)
	{
		// Forwarded unchanged, as are the overall state and the properties table below.
		return this.BaseDataCollector.GetGeneralLabels(accessor, culture);
	}

	/// <inheritdoc cref="IBaseDataCollector"/>
	public OverallState? GetOverallState(IReadOnlyAccessor accessor, CultureInfo? culture)
	{
		return this.BaseDataCollector.GetOverallState(accessor, culture);
	}

	/// <inheritdoc cref="IBaseDataCollector"/>
	public TableData GetPropertiesData(IReadOnlyAccessor accessor, CultureInfo? culture)
	{
		return this.BaseDataCollector.GetPropertiesData(accessor, culture);
	}
	/// <inheritdoc cref="IBaseDataCollector"/>
	public void Initialize(IReadOnlyAccessor accessor, CultureInfo? culture)
	{
		this.BaseDataCollector.Initialize(accessor, culture);
		// The base collector is always initialized first. The report head, dimensioning, catalog
		// and configuration collectors are initialized only when the accessor is a device. Each of
		// them must also implement IDataInitialize, or the cast throws an InvalidCastException.
		if (accessor is not IReadOnlyDevice readOnlyDevice)
		{
			return;
		}

		if (culture == null)
		{
			culture = CultureInfo.GetCultureInfo("en");
		}

		((IDataInitialize)this.ReportHeadRelevantData).Initialize();
		((IDataInitialize)this.DimensioningRelevantData).Initialize();
		((IDataInitialize)this.CatalogRelevantData).Initialize();
		((IDataInitialize)this.ConfigurationRelevantData).Initialize();
    }

	/// <inheritdoc cref="IBaseDataCollector"/>
	public void Deinitialize()
	{
		// Teardown runs the dimensioning and catalog collectors before the base collector, the
		// reverse of Initialize, which starts with the base.
		this.DimensioningRelevantData.Deinitialize();
		this.CatalogRelevantData.Deinitialize();
		this.BaseDataCollector.Deinitialize();
	}

	/// <inheritdoc cref="IBaseDataCollector"/>
	public IReportObject GetReport(IReadOnlyAccessor accessor, CultureInfo? culture)
	{
		// Every report section is gathered in this one call. The first three go through this
		// class's forwarding methods and so reach the base collector. DeviceStatusMessages stays
		// null. The upper-left 87Hz block comes from the mains-motor extension rather than from
		// the catalog collector.
		return new MotorOrDriveSystemDevicePropertiesReportObject
		{
			GeneralLabels = GetGeneralLabels(accessor, culture),
			SpecialProductProperties = GetPropertiesData(accessor, culture),
			OverallState = GetOverallState(accessor, culture),
			DeviceStatusMessages = null,
			TypeDescription = this.ReportHeadRelevantData.CollectTypeDescription(),
			ArticleNumbers = this.ReportHeadRelevantData.CollectArticleNumbers(),
			ArticleData = this.ReportHeadRelevantData.CollectArticleData(),
			MotorDataBlockUpperLeft87Hz = this.MainsMotorAtConverterCatalogDataExtension.CollectMainsMotorAtConverterCatalogData(),
			MotorDataBlockUpperLeft = this.CatalogRelevantData.CollectMotorDataBlockUpperLeft(),
			MotorDataBlockMiddleLeft = this.CatalogRelevantData.CollectMotorDataBlockMiddleLeft(),
			MotorDataBlockLowerLeft = this.CatalogRelevantData.CollectMotorDataBlockLowerLeft(),
			MotorDataBlockUpperRight = this.CatalogRelevantData.CollectMotorDataBlockUpperRight(),
			MotorDataBlockMiddleRight = this.CatalogRelevantData.CollectMotorDataBlockMiddleRight(),
			ConfigurationDetailsAndOptions = this.ConfigurationRelevantData.CollectDetailsAndOptions(),
			ChartData = this.DimensioningRelevantData.CollectChartData(),
			MotorOperationPoints = this.DimensioningRelevantData.CollectOperationPoints(),
			MotorUtilization = this.DimensioningRelevantData.CollectMotorUtilization(),
			GearBoxUtilization = this.DimensioningRelevantData.CollectGearBoxUtilization(),
			MechanicalBrakeUtilization = this.DimensioningRelevantData.CollectMechanicalBrakeUtilization(),
			MotorInertia = this.DimensioningRelevantData.CollectMotorInertia(),
			MotorSpeed = this.DimensioningRelevantData.CollectMotorSpeed(),
			MotorCurrents = this.DimensioningRelevantData.CollectMotorCurrents(),
			BrakingResistorUtilization = this.DimensioningRelevantData.CollectBrakingResistorUtilization(),
			BrakingResistorData = this.DimensioningRelevantData.CollectBrakingResistorData(),
		};
	}
}
