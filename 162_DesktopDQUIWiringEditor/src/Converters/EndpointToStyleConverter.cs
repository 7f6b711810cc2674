/*
 * Picks the control Style for an endpoint device from a set of Style properties that are filled in
 * where the converter is declared. The choice is made first by the device's type category and
 * then, within some categories, by the exact device or its construction. Unlike the other
 * converters here, it is not a markup extension, so it must be created as an instance, for example
 * as a resource, with its styles assigned there. Returning Binding.DoNothing leaves the target's
 * current style in place.
 */
using Desktop.DQ.UI.Frontend.Commons.ViewModels;
using Shared.Common.DomainModel.Commons.Enums;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Desktop.DQ.UI.WiringEditor.Converters
{
    public sealed class EndpointToStyleConverter : IValueConverter
    {
        /// <summary>
        /// Any of these properties that is left unset is returned as null, which clears the
        /// target's style rather than keeping it.
        /// </summary>
        public Style ControlUnitStyle { get; set; }

        public Style ControlUnitIntegratedStyle { get; set; }

        public Style ControlUnitNXStyle { get; set; }

        public Style LineModuleStyle { get; set; }
        
        public Style CombiStyle { get; set; }

        public Style SingleMotorModuleStyle { get; set; }

        public Style DoubleMotorModuleStyle { get; set; }

        public Style FrequencyConverterStyle { get; set; }

        public Style FrequencyConverterWithCuStyle { get; set; }

        public Style FrequencyConverterWithCimStyle { get; set; }

        public Style TerminalModuleStyle { get; set; }

        public Style HubStyle { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, or a view model of any other type, yields DoNothing.
            if (value is not EndpointViewModel endpoint)
            {
                return Binding.DoNothing;
            }

            // Branches: control units split into integrated, NX and all others. Line modules use
            // the combi style when their construction is combi. Motor modules get the double style
            // only for DoubleMotorModule. Free wiring units and power modules map only the devices
            // listed, with all five Cu variants sharing one style, and any other device in those
            // categories gets DoNothing. Both terminal kinds share one style, and unknown
            // categories get DoNothing.
            return endpoint.Device.GetDeviceType() switch
            {
                EndpointDeviceType.ControlUnit => endpoint.Device == EndpointDevice.ControlUnitIntegrated ? ControlUnitIntegratedStyle : 
                                                  endpoint.Device == EndpointDevice.ControlUnitNX ? ControlUnitNXStyle : ControlUnitStyle,
                EndpointDeviceType.LineModule => endpoint.TypeOfConstruction.IsCombi() ? CombiStyle : LineModuleStyle,
                EndpointDeviceType.MotorModule => endpoint.Device == EndpointDevice.DoubleMotorModule ? DoubleMotorModuleStyle : SingleMotorModuleStyle,
                EndpointDeviceType.VectorDrive => FrequencyConverterStyle,
                EndpointDeviceType.FreeWiringUnit => endpoint.Device == EndpointDevice.FrequencyConverterWithCim ? FrequencyConverterWithCimStyle : Binding.DoNothing,
                EndpointDeviceType.PowerModule => endpoint.Device == EndpointDevice.FrequencyConverterWithCu320 ? FrequencyConverterWithCuStyle :
                                                  endpoint.Device == EndpointDevice.FrequencyConverterWithCu320_2 ? FrequencyConverterWithCuStyle :
                                                  endpoint.Device == EndpointDevice.FrequencyConverterWithCu310_2 ? FrequencyConverterWithCuStyle :
                                                  endpoint.Device == EndpointDevice.FrequencyConverterWithCu310Integrated ? FrequencyConverterWithCuStyle :
                                                  endpoint.Device == EndpointDevice.FrequencyConverterWithCu310Pn ? FrequencyConverterWithCuStyle : Binding.DoNothing,
                EndpointDeviceType.TerminalsWithInternalPull => TerminalModuleStyle,
                EndpointDeviceType.TerminalsWithExternalPull => TerminalModuleStyle,
                EndpointDeviceType.Hub => HubStyle,
                _ => Binding.DoNothing,
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
