/*
 * Turns an endpoint view model into the text ID for its device type, either the abbreviation or
 * the full form, as chosen by the TextType converter parameter. The device's type picks a branch.
 * Most branches look the device up in one of the per-category dictionaries below. The others
 * return fixed pairs or choose by construction type, visualization or sensor kind. Conversion is
 * one-way, and invalid input leaves the binding target unchanged.
 */
using Desktop.DQ.UI.Frontend.Commons.Enums;
using Desktop.DQ.UI.Frontend.Commons.ViewModels;
using Desktop.DQ.UI.WiringEditor.Enums;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace Desktop.DQ.UI.WiringEditor.Converters;

public sealed class EndpointToTextIdConverter : MarkupExtension, IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Both the bound value and the converter parameter must have the expected types; otherwise
        // Binding.DoNothing keeps the target's current value.
        if (value is not EndpointViewModel endpointViewModel ||
            parameter is not TextType textType)
        {
            return Binding.DoNothing;
        }

        (string? abbreviation, string? full) = endpointViewModel.Device.GetDeviceType() switch
        {
            EndpointDeviceType.SINGLE_AXIS =>
                _singleAxisTextIds.GetValueOrDefault(endpointViewModel.Device),

            EndpointDeviceType.SINGLE_AXIS_II =>
                _singleAxisTextIds.GetValueOrDefault(endpointViewModel.Device),

            EndpointDeviceType.CUSTOM_UNIT =>
                _cuTextIds.GetValueOrDefault(endpointViewModel.Device),

            EndpointDeviceType.LINE_MODULE =>
                endpointViewModel.TypeOfConstruction.IsCombi()
                    ? ("Sizer_ID_DriveCliq_DeviceType_CMB",
                       "Sizer_ID_DriveCliq_DeviceType_CMB_Full")
                    : _lmTextIds.GetValueOrDefault(endpointViewModel.Device),

            EndpointDeviceType.MOTOR_MODULE =>
                _mmTextIds.GetValueOrDefault(endpointViewModel.Device),

            EndpointDeviceType.FREQUENCY_CONVERTER =>
                _freqConvTextIds.GetValueOrDefault(endpointViewModel.Device),

            EndpointDeviceType.VSM =>
                endpointViewModel.Visualization is Visualization.TOP_LEVEL
                    ? ("ID_DriveCliq_DeviceType_VSM10",
                       "ID_DriveCliq_DeviceType_VSM_Full")
                    : ("ID_DriveCliq_DeviceType_VSM",
                       "ID_DriveCliq_DeviceType_VSM_Full"),

            EndpointDeviceType.SMI =>
                ("ID_DriveCliq_DeviceType_SMI",
                 "ID_DriveCliq_DeviceType_SMI_Full"),

            EndpointDeviceType.SM =>
                endpointViewModel.Device.IsSmc()
                    ? ("ID_DriveCliq_DeviceType_SMC",
                       "ID_DriveCliq_DeviceType_SMC_Full")
                    : endpointViewModel.Device.IsSme()
                        ? ("ID_DriveCliq_DeviceType_SME",
                           "ID_DriveCliq_DeviceType_SME_Full")
                        : throw new ArgumentException(
                            $"Unsupported endpoint device type: {endpointViewModel.Device.GetDeviceType()}"),

            EndpointDeviceType.DQE =>
                ("ID_DriveCliq_DeviceType_DQE",
                 "ID_DriveCliq_DeviceType_DQE_Full"),

            EndpointDeviceType.TM =>
                _tmTextIds.GetValueOrDefault(endpointViewModel.Device),

            EndpointDeviceType.HUB =>
                _hubTextIds.GetValueOrDefault(endpointViewModel.Device),

            _ => throw new ArgumentException(
                $"Unsupported endpoint device type: {endpointViewModel.Device.GetDeviceType()}")
        };

        // A device missing from its category's dictionary gets a (null, null) pair from
        // GetValueOrDefault, so the binding receives null instead of an exception. Only device
        // types outside the switch, and SM devices that are neither SMC nor SME, throw
        // ArgumentException. TextType values other than Abbreviation and Full leave the target
        // unchanged.
        return textType switch
        {
            TextType.Abbreviation => abbreviation,
            TextType.Full => full,
            _ => Binding.DoNothing
        };
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return Binding.DoNothing;
    }

    /// <summary>
    /// Lets the converter be written inline in XAML as a markup extension; it hands back this same
    /// instance as the converter.
    /// </summary>
    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        return this;
    }    

    #region Text IDs Categorized by Device
    /// <summary>
    /// Shared by the SINGLE_AXIS and SINGLE_AXIS_II branches; each device key maps to its
    /// abbreviation and full text ID as a pair.
    /// </summary>
    private readonly Dictionary<EndpointDevice, (string? Abbreviation, string? Full)> _singleAxisTextIds = new()
    {
        { EndpointDevice.CU310_2, ("ID_DriveCliq_DeviceType_CU310_2", "ID_DriveCliq_DeviceType_CU310_2_Full") },
        { EndpointDevice.CU305_Universal, ("ID_DriveCliq_DeviceType_CU305", "ID_DriveCliq_DeviceType_CU305_Full") },
        { EndpointDevice.G220CU320_2, ("ID_DriveCliq_DeviceType_G220", "ID_DriveCliq_DeviceType_G220_Full") },
        { EndpointDevice.CU250S_2_BLOCKSIZE, ("ID_DriveCliq_DeviceType_CU250S_2", "ID_DriveCliq_DeviceType_CU250S_2_Full") },
        { EndpointDevice.S210, ("ID_DriveCliq_DeviceType_S210", "ID_DriveCliq_DeviceType_S210_Full") },
        { EndpointDevice.CURLY_CY115, ("ID_DriveCliq_DeviceType_CIM", "ID_DriveCliq_DeviceType_CIM_Full") }
    };

    /// <summary>
    /// Used for CUSTOM_UNIT endpoints; a device without an entry here gets null for both texts.
    /// </summary>
    private readonly Dictionary<EndpointDevice, (string? Abbreviation, string? Full)> _cuTextIds = new()
    {
        { EndpointDevice.CuC128B,  ("ID_DriveCliq_DeviceType_CU", "ID_DriveCliq_DeviceType_CU_Full") },
        { EndpointDevice.CUI320_2, ("ID_DriveCliq_DeviceType_CUI", "ID_DriveCliq_DeviceType_CUI_Full") },
        { EndpointDevice.NX320_2,  ("ID_DriveCliq_DeviceType_NX", "ID_DriveCliq_DeviceType_NX_Full") },
        { EndpointDevice.CU320_2_ConverterMounted, ("ID_DriveCliq_DeviceType_S120_CU320_2_ConverterMounted",
                                                    "ID_DriveCliq_DeviceType_S120_CU320_2_ConverterMounted_Full") }
    };

    /// <summary>
    /// Consulted only for line modules whose construction is not combi; combi line modules get a
    /// fixed pair whatever the device.
    /// </summary>
    private readonly Dictionary<EndpointDevice, (string? Abbreviation, string? Full)> _lmTextIds = new()
    {
        { EndpointDevice.ALM,     ("ID_DriveCliq_DeviceType_ALM", "ID_DriveCliq_DeviceType_ALM_Full") },
        { EndpointDevice.BLM,     ("ID_DriveCliq_DeviceType_BLM", "ID_DriveCliq_DeviceType_BLM_Full") },
        { EndpointDevice.SLM,     ("ID_DriveCliq_DeviceType_SLM", "ID_DriveCliq_DeviceType_SLM_Full") }
    };

    private readonly Dictionary<EndpointDevice, (string? Abbreviation, string? Full)> _mmTextIds = new()
    {
        { EndpointDevice.SMM,     ("ID_DriveCliq_DeviceType_SMM", "ID_DriveCliq_DeviceType_SMM_Full") },
        { EndpointDevice.DMM,     ("ID_DriveCliq_DeviceType_DMM", "ID_DriveCliq_DeviceType_DMM_Full") }
    };

    /// <summary>
    /// Each entry has its own abbreviation, but all share one full-text ID, so the Full text is the
    /// same for every device in this table.
    /// </summary>
    private readonly Dictionary<EndpointDevice, (string? Abbreviation, string? Full)> _tmTextIds = new()
    {
        { EndpointDevice.TM15,     ("ID_DriveCliq_DeviceType_TM15", "ID_DriveCliq_DeviceType_TM_Full") },
        { EndpointDevice.TM15_DI_DO,  ("ID_DriveCliq_DeviceType_TM15_DIDO", "ID_DriveCliq_DeviceType_TM_Full") },
        { EndpointDevice.TM31,     ("ID_DriveCliq_DeviceType_TM31", "ID_DriveCliq_DeviceType_TM_Full") },
        { EndpointDevice.TM41,     ("ID_DriveCliq_DeviceType_TM41", "ID_DriveCliq_DeviceType_TM_Full") },
        { EndpointDevice.TM54F,    ("ID_DriveCliq_DeviceType_TM54F", "ID_DriveCliq_DeviceType_TM_Full") },
        { EndpointDevice.TM120,    ("ID_DriveCliq_DeviceType_TM120", "ID_DriveCliq_DeviceType_TM_Full") },
        { EndpointDevice.TM150,    ("ID_DriveCliq_DeviceType_TM150", "ID_DriveCliq_DeviceType_TM_Full") }
    };

    /// <summary>
    /// As with the table above, the abbreviations differ while the full-text ID is shared by both
    /// entries.
    /// </summary>
    private readonly Dictionary<EndpointDevice, (string? Abbreviation, string? Full)> _hubTextIds = new()
    {
        { EndpointDevice.DMC20,     ("ID_DriveCliq_DeviceType_DMC20", "ID_DriveCliq_DeviceType_Hub_Full") },
        { EndpointDevice.DME20,     ("ID_DriveCliq_DeviceType_DME20", "ID_DriveCliq_DeviceType_Hub_Full") }
    };

    /// <summary>
    /// Both devices map to the same pair, so they show identical text.
    /// </summary>
    private readonly Dictionary<EndpointDevice, (string? Abbreviation, string? Full)> _freqConvTextIds = new()
    {
        { EndpointDevice.PM230_19_18p5kW,  ("Sizer_ID_DriveCliq_DeviceType_PMB", "Sizer_ID_DriveCliq_DeviceType_PMB_Full") },
        { EndpointDevice.PM330_18p5kW,     ("Sizer_ID_DriveCliq_DeviceType_PMB", "Sizer_ID_DriveCliq_DeviceType_PMB_Full") }
    };
    #endregion Text IDs Categorized by Device
}
