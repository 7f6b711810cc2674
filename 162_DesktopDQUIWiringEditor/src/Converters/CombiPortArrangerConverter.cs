/*
 * Reorders a device's combi ports for display. The list is reversed, and unless port X204 is
 * present, an entry flagged as a placeholder with Port.None is inserted as the second item. The
 * result is a new list, and the bound collection is left untouched.
 */
using Desktop.DQ.UI.Frontend.Commons.ViewModels;
using Shared.Common.DomainModel.Commons.DriveCliq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace Desktop.DQ.UI.WiringEditor.Converters
{
    internal sealed class CombiPortArrangerConverter : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is IEnumerable<PortViewModel> ports)
            {
                // ToList makes a copy, so the insert below never modifies the source collection.
                var combiPorts = ports.Reverse().ToList();

                var cu = combiPorts.Any(x => x.Port == Port.X204);

                // Example: ports A, B, C without X204 become C, placeholder, B, A. With X204 they
                // become just C, B, A, and an empty input stays empty.
                if (!cu && combiPorts.Count > 0)
                {
                    var placeholderPort = new PortViewModel() { Port = Port.None, IsPlaceholder = true };

                    // Insert at index 1 requires the reversed list to be non-empty.
                    combiPorts.Insert(1, placeholderPort);
                }

                return combiPorts;
            }

            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
