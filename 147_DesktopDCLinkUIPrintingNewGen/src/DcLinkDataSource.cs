/*
 * Builds the print data for one DC link from its read-only model, turning its axes, power values,
 * arrangement sizes, braking modules and status messages into labelled rows for a printed report.
 * GetTableData is the main entry point: it gathers the assignment, power and arrangement rows, and
 * the arrangement rows are built from a table object filled first by GetArrangmentTableData. Every
 * label comes from FormatHelper translations. Numbers go through unit conversion and the shared
 * GetValueString formatting. The DC link, unit services and format helper are passed in once by
 * the constructor and only read afterwards.
 */
namespace Desktop.DCLink.UI.PrintingNewGen;
using Common.Infrastructure.Commons;
using Common.Infrastructure.Commons.Printing;
using Common.Infrastructure.Commons.Printing.DcLinkProxyClasses;
using Common.Infrastructure.Commons.Printing.Helpers;
using Common.Infrastructure.PrintingModule.Helpers;
using Common.Infrastructure.PrintingModule.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Cyravex.Plugin;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.DomainModel;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// DC link data source.
/// </summary>
public class DcLinkDataSource : BaseDataSource, IDcLinkDataSource
{
    /// <summary>
    /// The DC link model that every query in this class reads; the constructor sets it and nothing
    /// replaces it later.
    /// </summary>
    private readonly IReadOnlyDCLink _dcLink;
    private readonly IUnitConverter _unitConverter;
    private readonly IUnitGlobalization _unitGlobalization;
    /// <summary>
    /// Positive values below this limit are not printed as numbers; GetValueString prints this
    /// threshold marker in their place.
    /// </summary>
    private const double Threshold = 0.000001;

    /// <summary>
    /// Initialize a new instance of the <see cref="DcLinkDataSource"/> class
    /// </summary>
    /// <param name="dcLinkAdapter">Dc link adapter</param>
    /// <param name="unitConverter">Unit converter</param>
    /// <param name="unitGlobalization">Unit globalization</param>
    /// <param name="formatHelper">Format helper</param>
    /// <param name="statusCalculationService">Status calculation service</param>
    /// <param name="sizerLogging">Sizer logging</param>
    public DcLinkDataSource(IReadOnlyDCLink dcLinkAdapter, IUnitConverter unitConverter, IUnitGlobalization unitGlobalization, IFormatHelper formatHelper, ISizerStatusCalculationService statusCalculationService, ISizerLogging sizerLogging) : base(formatHelper, statusCalculationService, sizerLogging)
    {
        // The format helper, status service and logging go to the base class; this class reaches
        // them through FormatHelper and StatusCalculationService.
        this._dcLink = dcLinkAdapter;
        this._unitConverter = unitConverter;
        this._unitGlobalization = unitGlobalization;
    }

    /// <inheritdoc />
    public override GeneralLabelsData? GetGeneralLabels(IReadOnlyAccessor accessor)
    {
        // Any exception while building the labels makes the method return null instead of partial
        // labels.
        try
        {
            // GroupName is set only when the accessor is an IGroup, and it is the parent's name.
            // Device name and detailed-information texts fall back to an empty string, while the
            // other two texts can stay null.
            var labelsData = new GeneralLabelsData
            {
                GroupName = (accessor as IGroup)?.GetParent()?.GetName(),
                DeviceName = accessor?.GetName(),
                DeviceNameText = this.FormatHelper.GetTranslatedText("ID_DCLink") ?? string.Empty,
                DetailedInformationText = this.FormatHelper.GetTranslatedText("ID_Printing_DcLink_Header1") ?? string.Empty,
                SpecialProductPropertiesText = this.FormatHelper.GetTranslatedText("ID_Printing_SpecialProductProperties"),
                MessagesText = this.FormatHelper.GetTranslatedText("ID_Printing_Messages")
            };
            return labelsData;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <inheritdoc />
    public bool HasCustomBrakingResistor() => this._dcLink.GetBrakingModules().Exists(
        b => b.GetBrakingModuleConfigContextParameters().TryGetValue(ConfigContextList.CustomBrakingResistor, out var value) ?
        (bool)(value ?? false) : false);

    /// <inheritdoc />
    public bool HasBrakingResistor() => this._dcLink.GetBrakingModules().Exists(
    b => !string.IsNullOrEmpty(b.GetBrakingResistorId()));

    /// <inheritdoc />
    public DcLinkTableData GetTableData()
    {
        // The arrangement table data must exist before GetArrangementData, which reads its titles,
        // values and validity; its ClusterTitle is also copied onto the result below.
        DataRowList<AssignmentData> assignmentData = this.GetAssignmentData();
        var powerData = this.GetPowerData();
        var arrangementTableData = this.GetArrangmentTableData();
        var arrangementData = this.GetArrangementData(arrangementTableData);
        // Return the DC Link table data
        return new DcLinkTableData(assignmentData, powerData, arrangementData)
        {
            ArrangementClusterHeader = arrangementTableData.ClusterTitle
        };
    }

    /// <summary>
    /// The messages of the DC link's devices and of the DC link itself, grouped and with the notes of its items, as the
    /// axis data source gathers them for an axis. With no message the label is cleared, so no heading prints.
    /// </summary>
    public DeviceStatusMessagesData GetAllDeviceStatusMessages(IReadOnlyAccessor accessor)
    {
        var data = new DeviceStatusMessagesData { DetailsLabel = this.FormatHelper.GetTranslatedText("ID_Printing_ProjectPlanningNotes") };
        // Only a group accessor contributes device messages; otherwise the device list is empty.
        // The accessor's own messages are appended after those of its devices, so device messages
        // print first.
        var messages = ((accessor as IReadOnlyGroup)?.GetDevices() ?? Array.Empty<IReadOnlyDevice>())
            .SelectMany(device => DataSourceHelper.GetStatusMessages(device.Id, this.StatusCalculationService))
            .Concat(DataSourceHelper.GetStatusMessages(accessor?.Id, this.StatusCalculationService)).ToList();
        // Messages are grouped first, then turned into printable rows, and the item notes of the
        // accessor are added to the same sequence.
        data.MessageList = DataSourceHelper.GenerateDeviceMessages(DataSourceHelper.GroupMessages(messages), 96.0, this.FormatHelper).GenerateItemNotes(accessor, 96.0, this.FormatHelper).ToList();
        if (data.MessageList.Count == 0)
        {
            data.DetailsLabel = null;
        }
        return data;
    }

    /// <inheritdoc />
    public byte GetPowerCalculationMethod()
    {
        var dcLink = this._dcLink;
        // Reads the method for group id 0. A null DC link or a null result gives 0, and the int
        // value is narrowed to a byte.
        return (byte)((int?)dcLink?.GetPowerCalculationMethodByGroupId(0) ?? 0);
    }

    /// <summary>
    /// Retrieves the power data for printing
    /// </summary>
    /// <returns>Data rows of total power data.</returns>
    private DataRowList<PowerTableData> GetPowerData()
    {
        // The header and empty row list are returned even when no power values exist, so the
        // caller always gets a table object.
        var powerData = new DataRowList<PowerTableData>()
        {
            HeaderText = this.FormatHelper.GetTranslatedText("ID_Printing_DcLink_TotalDCLinkPower"),
            DataRows = new List<PowerTableData>()
        };

        var calculatedPowerValues = this._dcLink.GetDcLinkPowerSuitabilityValues();

        // With no suitability values, no rows are added and only the header text prints.
        if (calculatedPowerValues != null)
        {
            // it must be ordered like it will be printed
            double powerValue = this._unitConverter.Convert(calculatedPowerValues.GetTotalPowers().meanPower, UnitId.Watt, UnitId.Kilowatt);
            // Each power value is converted from watts to kilowatts before formatting, so 1500 W
            // becomes 1.5 and is printed with the kilowatt unit text.
            string powerValueString = GetValueString(powerValue);
            powerData.DataRows.Add(new PowerTableData(this.FormatHelper.GetTranslatedText("ID_Printing_DcLink_MeanPower"), powerValueString));

            // Total powers are read again for the maximum; the rows must be added in printed
            // order: mean, max, regenerative mean, regenerative max.
            powerValue = this._unitConverter.Convert(calculatedPowerValues.GetTotalPowers().maxPower, UnitId.Watt, UnitId.Kilowatt);
            powerValueString = GetValueString(powerValue);
            powerData.DataRows.Add(new PowerTableData(this.FormatHelper.GetTranslatedText("ID_Printing_DcLink_MaxPower"), powerValueString));

            powerValue = this._unitConverter.Convert(calculatedPowerValues.RegenerativeContinuousPower, UnitId.Watt, UnitId.Kilowatt);
            powerValueString = GetValueString(powerValue);
            powerData.DataRows.Add(new PowerTableData(this.FormatHelper.GetTranslatedText("ID_Printing_DcLink_MeanRegPower"), powerValueString));

            powerValue = this._unitConverter.Convert(calculatedPowerValues.RegenerativeMaxPower, UnitId.Watt, UnitId.Kilowatt);
            powerValueString = GetValueString(powerValue);
            powerData.DataRows.Add(new PowerTableData(this.FormatHelper.GetTranslatedText("ID_Printing_DcLink_MaxRegPower"), powerValueString));
        }

        return powerData;
    }

    /// <summary>
    /// Retrieves the assignment data for each axis of the DC Link
    /// </summary>
    /// <returns>Data row list of assignment data for each axis of the DC Link.</returns>
    private DataRowList<AssignmentData> GetAssignmentData()
    {
        var validatedAxes = this._dcLink.GetValidatedAxes();
        var assignmentData = new DataRowList<AssignmentData>
        {
            HeaderText = this.FormatHelper.GetTranslatedText("ID_DcLink_AssisgnedAxes"),
            DataRows = new List<AssignmentData>()
        };

        // The first row holds the column titles, with an empty index cell, so data rows start at
        // the second position.
        assignmentData.DataRows.Add(new AssignmentData(string.Empty, this.FormatHelper.GetTranslatedText("ID_Name"), this.FormatHelper.GetTranslatedText("ID_RatedPower")));
        // Axes from all validated axis entries are flattened into one sequence and numbered from 1
        // in that order.
        var axes = validatedAxes.SelectMany(ca => ca.Axes);

        for (int i = 0; i < axes.Count(); i++)
        {
            // Round brackets are trimmed from both ends of the rated power text, so "(1.5 kW)"
            // prints as "1.5 kW".
            assignmentData.DataRows.Add(new AssignmentData($"{i + 1}", axes.ElementAt(i).Name, axes.ElementAt(i).RatedPower.Trim('(', ')')));
        }

        return assignmentData;
    }

    /// <summary>
    /// Compose arrangement table data.
    /// </summary>
    /// <returns><see cref="ArrangementTableData"/>.</returns>
    private ArrangementTableData GetArrangmentTableData()
    {
        ArrangementTableData arrangementTableData = new ArrangementTableData();

        // The validity flags are copied unchanged, while limits and actual sizes are filled only
        // when their data exists.
        var dimensionValidationResult = this._dcLink.GetValidationResultForArrangement().DimensionValidationResult;
        var finalBoundingBox = dimensionValidationResult.FinalBoundingBox;
        var arrangementMaxDepth = this._dcLink.GetArrangementMaxDepth();
        var arrangementMaxHeight = this._dcLink.GetArrangementMaxHeight();
        var arrangementMaxWidth = this._dcLink.GetArrangementMaxWidth();

        arrangementTableData.WidthValidity = dimensionValidationResult.WidthValid;
        arrangementTableData.HeightValidity = dimensionValidationResult.HeightValid;
        arrangementTableData.DepthValidity = dimensionValidationResult.DepthValid;

        // A limit is shown only when a maximum is set and its dimension has a known validity;
        // otherwise AvailableDepth stays unset and prints as an empty cell.
        if (arrangementMaxDepth.HasValue && dimensionValidationResult.DepthValid != ValidationResult.Unknown)
        {
            arrangementTableData.AvailableDepth = arrangementMaxDepth.Value;
        }

        if (arrangementMaxHeight.HasValue && dimensionValidationResult.HeightValid != ValidationResult.Unknown)
        {
            arrangementTableData.AvailableHeight = arrangementMaxHeight.Value;
        }

        if (arrangementMaxWidth.HasValue && dimensionValidationResult.WidthValid != ValidationResult.Unknown)
        {
            arrangementTableData.AvailableWidth = arrangementMaxWidth.Value;
        }

        // A missing bounding box or dimension leaves the required value unset. Bounding box sizes
        // are in meters and are converted to millimeters, so 0.45 m becomes 450.
        if (finalBoundingBox?.Depth.HasValue ?? false)
        {
            arrangementTableData.RequiredDepth = this._unitConverter.Convert(finalBoundingBox.Depth.Value, UnitId.Meter, UnitId.Millimeter);
        }

        if (finalBoundingBox?.Height.HasValue ?? false)
        {
            arrangementTableData.RequiredHeight = this._unitConverter.Convert(finalBoundingBox.Height.Value, UnitId.Meter, UnitId.Millimeter);
        }

        if (finalBoundingBox?.Width.HasValue ?? false)
        {
            arrangementTableData.RequiredWidth = this._unitConverter.Convert(finalBoundingBox.Width.Value, UnitId.Meter, UnitId.Millimeter);
        }

        arrangementTableData.ClusterTitle = this.FormatHelper.GetTranslatedText("ID_DcLink_DcLinkArrangementTitle");
        arrangementTableData.TableTitle = this.FormatHelper.GetTranslatedText("ID_DcLink_Arrangement_MountingSuitability");
        arrangementTableData.WidthRowHeader = this.FormatHelper.GetTranslatedText("ID_Total_Width");
        arrangementTableData.HeightRowHeader = this.FormatHelper.GetTranslatedText("ID_Max_Height");
        arrangementTableData.DepthRowHeader = this.FormatHelper.GetTranslatedText("ID_Max_Depth");
        arrangementTableData.RequireHeader = this.FormatHelper.GetTranslatedText("ID_Actual");
        arrangementTableData.AvailableHeader = this.FormatHelper.GetTranslatedText("ID_Limit");
        arrangementTableData.UnitHeader = this.FormatHelper.GetTranslatedText("ID_Unit");
        arrangementTableData.MilimetersConstant = this.FormatHelper.GetTranslatedText("ID_Length_mm");

        return arrangementTableData;
    }

    /// <summary>
    /// Compose arrangement table data.
    /// </summary>
    /// <param name="arrangementTableData">arrangement table data</param>
    /// <returns><see cref="ArrangementData"/>.</returns>
    private DataRowList<ArrangementData> GetArrangementData(ArrangementTableData arrangementTableData)
    {
        var arrangementData = new DataRowList<ArrangementData>()
        {
            HeaderText = arrangementTableData.TableTitle,
            DataRows = new List<ArrangementData>()
        };

        // The leading row carries the column headers, with an empty label and no status icon.
        arrangementData.DataRows.Add(new ArrangementData(string.Empty, arrangementTableData.RequireHeader, arrangementTableData.AvailableHeader, arrangementTableData.UnitHeader, null));
        // Passing an empty fixed unit keeps the unit text out of the value cell, because
        // millimeters print in their own column.
        string requiredValue = this.GetValueString(arrangementTableData.RequiredWidth, string.Empty);
        string availableValue;
        // The limit keeps at least 3 significant digits when it is formatted as a value with
        // significance.
        byte significance = Math.Max(Significance.GetSigDigits(arrangementTableData.AvailableWidth!.ToString()), (byte)3);
        if (arrangementTableData.AvailableWidth.HasValue)
        {
            // Only the formatted text from the conversion result is kept. An unset limit gives an
            // empty cell.
            availableValue = this._unitGlobalization.ConvertValueToUnit(new SZDouble(arrangementTableData.AvailableWidth!.Value, significance), UnitGroupId.Unit, UnitId.Millimeter).Item1;
        }
        else
        {
            availableValue = string.Empty;
        }

        // The status icon is rendered to a byte array from the validity, so each row carries its
        // own image data.
        arrangementData.DataRows.Add(new ArrangementData(
            arrangementTableData.WidthRowHeader,
            requiredValue,
            availableValue,
            arrangementTableData.MilimetersConstant,
            this.FormatHelper.RenderToByteArray(() => this.GenerateStatusIcon(arrangementTableData.WidthValidity))));

        // Height follows the same steps as width: actual value, limit with at least 3 significant
        // digits, then a row with its icon.
        requiredValue = this.GetValueString(arrangementTableData.RequiredHeight, string.Empty);
        significance = Math.Max(Significance.GetSigDigits(arrangementTableData.AvailableHeight!.ToString()), (byte)3);
        if (arrangementTableData.AvailableHeight.HasValue)
        {
            availableValue = this._unitGlobalization.ConvertValueToUnit(new SZDouble(arrangementTableData.AvailableHeight!.Value, significance), UnitGroupId.Unit, UnitId.Millimeter).Item1;
        }
        else
        {
            availableValue = string.Empty;
        }

        arrangementData.DataRows.Add(new ArrangementData(
            arrangementTableData.HeightRowHeader,
            requiredValue,
            availableValue,
            arrangementTableData.MilimetersConstant,
            this.FormatHelper.RenderToByteArray(() => this.GenerateStatusIcon(arrangementTableData.HeightValidity))));
        // Depth is the last row, so the printed order is width, height, depth.
        requiredValue = this.GetValueString(arrangementTableData.RequiredDepth, string.Empty);
        significance = Math.Max(Significance.GetSigDigits(arrangementTableData.AvailableDepth!.ToString()), (byte)3);
        if (arrangementTableData.AvailableDepth.HasValue)
        {
            availableValue = this._unitGlobalization.ConvertValueToUnit(new SZDouble(arrangementTableData.AvailableDepth!.Value, significance), UnitGroupId.Unit, UnitId.Millimeter).Item1;
        }
        else
        {
            availableValue = string.Empty;
        }

        arrangementData.DataRows.Add(new ArrangementData(
            arrangementTableData.DepthRowHeader,
            requiredValue,
            availableValue,
            arrangementTableData.MilimetersConstant,
            this.FormatHelper.RenderToByteArray(() => this.GenerateStatusIcon(arrangementTableData.DepthValidity))));

        return arrangementData;
    }

    /// <summary>
    /// Gets the value string.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="fixedUnit">The fixed unit.Value of the property.</param>
    /// <returns>Returns string value.</returns>
    private string GetValueString(double value, string? fixedUnit = null)
    {
        // Only values strictly between 0 and Threshold take this path; zero and negative values
        // are formatted normally.
        if (Compare.Double.IsLower(value, Threshold) && Compare.Double.IsGreater(value, 0.0))
        {
            return this.FormatHelper.FormatThresholdValueUnit(Threshold, UnitId.Kilowatt);
        }

        // The number is wrapped with 2 as its second argument and followed by a space and the
        // unit. With no fixed unit, the translated kilowatt text is used; an empty fixed unit
        // leaves only the trailing space.
        return this.FormatHelper.FormatValueUnit(new Common.Infrastructure.Commons.NumericValue.NumericOutputValue(value, 2)) + " " + (fixedUnit ?? this.GetUnitText());
    }

    /// <summary>
    /// A null value gives an empty string, so sizes that were never filled print as blank cells.
    /// </summary>
    private string GetValueString(double? value, string? fixedUnit = null)
    {
        if (value is null)
        {
            return string.Empty;
        }

        return this.GetValueString(value.Value, fixedUnit);
    }

    /// <summary>
    /// Returns the power unit text.
    /// </summary>
    /// <returns>Returns the power unit text.</returns>
    private string GetUnitText() => this.FormatHelper.GetTranslatedText(this._unitGlobalization.GetUnitText(UnitId.Kilowatt));

    /// <summary>
    /// Generates status icons for drives
    /// </summary>
    /// <param name="validationResult">Validation result for the drive</param>
    /// <returns>Returns the generated drive status image</returns>
    private System.Windows.Controls.Image GenerateStatusIcon(ValidationResult validationResult) => this.FormatHelper.GetIcon(validationResult);
}
