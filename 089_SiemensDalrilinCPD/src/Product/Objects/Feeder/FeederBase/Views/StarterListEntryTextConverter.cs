using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.CommonInterfaces;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Base;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.SoftStarterCollection;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views;

/// <summary>
/// Clean implementation for the StarterResultListEntryTextConverter.
///
/// Architecture:
/// - device based switches => per device type handled by individual helper classes
///
/// Rules:
/// - only 1 assignment statement per type-handling switch-case
/// - 1+ lines of code for string generation for each device type
/// - many types can be handled (means: switch-cases)
///
/// </summary>
public class StarterListEntryTextConverter : MarkupExtension, IValueConverter
{
    /// <summary>
    /// One shared instance serves every XAML use of this extension, since the converter keeps no
    /// state.
    /// </summary>
    private static readonly StarterListEntryTextConverter m_Instance =
        new();

    /// <summary>
    /// Device selector result converter.
    /// </summary>
    /// <param name="value"></param>
    /// <param name="targetType"></param>
    /// <param name="parameter"></param>
    /// <param name="culture"></param>
    /// <returns></returns>
    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // Order matters: the first matching pattern wins, so an object that matches several of
        // these types is handled by the earliest case.
        string? txt = value switch
        {
            IDeviceSelectorResult deviceSelectorResult => ResultListDeviceSelectorHelper.Convert(deviceSelectorResult, culture),
            ICpdFeeder cpdFeeder => ResultListFeederHelper.Convert(cpdFeeder, culture),
            Base3RVFilterResult base3RVFilterResult => ResultList3RVHelper.Convert(base3RVFilterResult, culture),
            Base3VAFilterResult base3VAFilterResult => ResultList3VAHelper.Convert(base3VAFilterResult, culture),
            Base5SYFilterResult base5SYFilterResult => ResultList5SYHelper.Convert(base5SYFilterResult, culture),
            Base3NAFilterResult base3NAFilterResult => ResultList3NAHelper.Convert(base3NAFilterResult, culture),
            BaseET200SPStarterFilterResult baseET200SPStarterFilterResult => ResultListET200SPHelper.Convert(baseET200SPStarterFilterResult, culture),
            Base5SUFilterResult base5SUFilterResult => ResultList5SUHelper.Convert(base5SUFilterResult, culture),
            ISoftStarter iSoftStarterFilterResult => ResultListSoStHelper.Convert(iSoftStarterFilterResult, culture),
            SoftStarterDeviceSelectionResult iSoftStarterDeviceSelectionResult => ResultListSoStHelper.Convert(iSoftStarterDeviceSelectionResult, culture),
            IPowerSocketProperties powerSocketProperties => ResultListPowerSocketHelper.Convert(powerSocketProperties, culture),
            _ => null,
        };

        return txt;
    }

    /// <summary>
    /// ConvertBack logic is not implemented.
    /// </summary>
    /// <param name="value"></param>
    /// <param name="targetType"></param>
    /// <param name="parameter"></param>
    /// <param name="culture"></param>
    /// <returns></returns>
    /// <exception cref="NotSupportedException"></exception>
    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // The text is display only and cannot be parsed back to a device, so the binding must stay
        // one-way.
        throw new NotSupportedException();
    }

    /// <summary>
    /// Returns the shared converter, so no new instance is made per binding.
    /// </summary>
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return m_Instance;
    }
}
