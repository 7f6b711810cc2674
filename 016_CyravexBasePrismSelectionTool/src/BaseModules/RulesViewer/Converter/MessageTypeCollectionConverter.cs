/*
 * Turns a collection of message view models into a bool that tells whether any message has the
 * message type given as the converter parameter, so a binding can react to that one type.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.ViewModels;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.Converter
{
    internal class MessageTypeCollectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string? messageType = parameter as string;
            // When the parameter is not a string, or the value is not an ICollection of
            // MessageViewModel, the binding is left unchanged.
            if (messageType is null)
            {
                return Binding.DoNothing;
            }

            if (value is not ICollection<MessageViewModel> collection)
            {
                return Binding.DoNothing;
            }

            return collection.Any(m => m.MessageType == messageType);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
