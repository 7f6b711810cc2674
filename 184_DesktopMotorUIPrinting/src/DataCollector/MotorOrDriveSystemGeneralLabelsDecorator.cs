using System;
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Cyravex.Plugin;

namespace Desktop.Motor.UI.Printing.DataCollector;

/// <summary>
/// Provider for <see cref="GeneralLabelsData"/> for all general motor products - is in charge to decide which GeneralLabels provider should be called
/// </summary>
public class MotorOrDriveSystemGeneralLabelsDecorator : IBaseDataCollector
{
    /// <summary>
    /// Helper class that is used to format device and property names.
    /// </summary>
    public IFormatHelper FormatHelper { get; }

    /// <summary>
    /// The base data collector that is used to collect general data.
    /// </summary>
    public IBaseDataCollector BaseDataCollector { get; }

    /// <summary>
    /// Read on each GetGeneralLabels call, so the label choice follows the motor's current
    /// selection.
    /// </summary>
    public IReadOnlyMotor Motor { get; }
    public MotorOrDriveSystemGeneralLabelsDecorator(IFormatHelper formatHelper, IBaseDataCollector baseDataCollector, IReadOnlyMotor motor)
    {
        this.FormatHelper = formatHelper;
        this.BaseDataCollector = baseDataCollector;
        this.Motor = motor;
    }

    /// <summary>
    /// Gets the group name and the device name.
    /// </summary>
    /// <param name="accessor">The accessor to be used.</param>
    /// <param name="culture">The relevant culture information.</param>
    /// <returns>The group name and the device name.</returns>
    public GeneralLabelsData? GetGeneralLabels(IReadOnlyAccessor accessor, CultureInfo? culture)
    {
        // Only a selected motor present in the database gets the base labels plus the motor
        // dimensioning caption.
        if (this.Motor.IsMotorOrDriveSystemSelectedAndAvailableInDatabase())
        {
            // The base result is assumed non-null here; a null would throw when the caption is
            // set.
            var labels = BaseDataCollector.GetGeneralLabels(accessor, culture)!;
            // Overwrites the caption on the object returned by the base collector.
            labels.MotorCharacteristicsText = this.FormatHelper.GetTranslatedText("ID_MotorDimensioning");
            return labels;
        }
        return GetGeneralLabelsNoProductSelected(accessor, culture);
    }

    /// <summary>
    /// Gets the overall state of the motor.
    /// </summary>
    /// <param name="accessor">The accessor of the to be used.</param>
    /// <param name="culture">The relevant culture information.</param>
    /// <returns>the overall state of the motor.</returns>
    public OverallState? GetOverallState(IReadOnlyAccessor accessor,
        CultureInfo? culture)
    {
        return this.BaseDataCollector.GetOverallState(accessor, culture);
    }

    /// <summary>
    /// Gets the current data of the motor.
    /// </summary>
    /// <param name="accessor">The base accessor to be used.</param>
    /// <param name="culture">The current locale.</param>
    /// <returns>the current data of the motor.</returns>
    public TableData GetPropertiesData(IReadOnlyAccessor accessor, CultureInfo? culture)
    {
        return this.BaseDataCollector.GetPropertiesData(accessor, culture);
    }

    /// <summary>
    /// Initializes the motor.
    /// </summary>
    /// <param name="accessor">The accessor of the to be used.</param>
    /// <param name="culture">The relevant culture information.</param>
    public void Initialize(IReadOnlyAccessor accessor, CultureInfo? culture)
    {
        this.BaseDataCollector.Initialize(accessor, culture);
    }

    /// <summary>
    /// Deinitializes the motor.
    /// </summary>
    public void Deinitialize()
    {
        this.BaseDataCollector.Deinitialize();
    }

    /// <summary>
    /// Gets the general labels if no product is selected.
    /// </summary>
    /// <param name="accessor">The accessor to be used.</param>
    /// <param name="culture">The relevant culture information.</param>
    /// <returns>The group name and the device name.</returns>
    public virtual GeneralLabelsData? GetGeneralLabelsNoProductSelected(IReadOnlyAccessor accessor, CultureInfo? culture)
    {
        // This should never be entered. If an new accessor type is introduced
        // always add an no accessor function (GetDevice, GetGroup, GetProject etc.)
        if (accessor is not IReadOnlyDevice device)
        {
            // Non-device accessors get no labels at all.
            return null;
        }

        // Culture is replaced but the values built below do not use it.
        if (culture == null)
        {
            // Fall back to English if none is provided.
            culture = CultureInfo.GetCultureInfo("en");
        }

        // A device without a group yields a null GroupName rather than an error.
        var group = device.GetGroup();
        // A failure while reading names or translating returns null labels instead of breaking the
        // print.
        try
        {
            return new GeneralLabelsData()
            {
                GroupName = group?.GetName(),
                DeviceName = device.GetName(),
                DeviceNameText = FormatHelper.GetTranslatedText("ID_DeviceProperties") + ": " + device.GetName()
            };
        }
        catch (Exception)
        {
        }

        return null;
    }
}
