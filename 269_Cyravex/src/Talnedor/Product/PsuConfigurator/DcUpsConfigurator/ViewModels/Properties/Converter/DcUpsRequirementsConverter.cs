/*
 * Converts between setting-name text ids and DcUpsRequirementsParameter values for WPF bindings.
 * The forward direction recognizes only three names, while ConvertBack maps five parameters. The
 * ids for load current and buffer time therefore convert back, but forward they give Undefined.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation.Requirements;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Properties.Converter
{
    internal class DcUpsRequirementsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value is matched through its ToString; null goes on as null and ends in the
            // default case.
            return Convert(value != null ? value.ToString() : null);
        }

        public DcUpsRequirementsParameter Convert(string settingName)
        {
            switch (settingName)
            {
                case "UpsProperties.AmbientTemperature":
                    return DcUpsRequirementsParameter.AmbientTemperature;
                case "UpsProperties.MinimalBufferVoltage":
                    return DcUpsRequirementsParameter.MinimumBufferVoltage;
                case "UpsProperties.TargetLifetime":
                    return DcUpsRequirementsParameter.TargetLifeTime;
                default:
                    // Unknown names and null give Undefined rather than an error.
                    return DcUpsRequirementsParameter.Undefined;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DcUpsRequirementsParameter setting;
            // Anything that is not a DcUpsRequirementsParameter, null included, yields an empty
            // string.
            if (value is DcUpsRequirementsParameter dcUsvParameter)
            {
                setting = dcUsvParameter;
            }
            else
            {
                return string.Empty;
            }
            return ConvertBack(setting);
        }

        public string ConvertBack(DcUpsRequirementsParameter requirementsParameter)
        {
            switch (requirementsParameter)
            {
                case DcUpsRequirementsParameter.Current:
                    return "UpsProperties.LoadCurrent";
                case DcUpsRequirementsParameter.Duration:
                    return "UpsProperties.BufferTime";
                case DcUpsRequirementsParameter.MinimumBufferVoltage:
                    return "UpsProperties.MinimalBufferVoltage";
                case DcUpsRequirementsParameter.TargetLifeTime:
                    return "UpsProperties.TargetLifetime";
                case DcUpsRequirementsParameter.AmbientTemperature:
                    return "UpsProperties.AmbientTemperature";
                default:
                    // Undefined and any other value give an empty string, matching the non-enum
                    // case above.
                    return string.Empty;
            }
        }
    }
}
