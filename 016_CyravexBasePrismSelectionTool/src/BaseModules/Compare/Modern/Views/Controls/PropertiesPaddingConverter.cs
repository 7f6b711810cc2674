using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Views.Controls
{
   /// <summary>
   /// Converter for the properties-column padding.
   /// </summary>
   internal class PropertiesPaddingConverter : IMultiValueConverter {
      #region IMultiValueConverter Members

      /// <summary>
      /// Converts the padding of an propertycell, so that the name of the property didnt act as one.
      /// </summary>
      public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
         // Wrong binding count yields zero padding instead of throwing.
         if (values.Length != 2) {
            return new Thickness(0d);
         }

         // Get padding from style.
         string paddingAsString = values[0]?.ToString();
         if (string.IsNullOrEmpty(paddingAsString)) {
            return new Thickness(0d);
         }

         // The padding text uses WPF thickness syntax, such as "5,2,5,2" from the cell template.
         object padding = new ThicknessConverter().ConvertFrom(paddingAsString);
         if (padding == null) {
            return new Thickness(0d);
         }

         var paddingAsThickness = (Thickness)padding;

         // Get indentation from PropertyViewModel.
         string indentAsString = values[1]?.ToString();
         if (string.IsNullOrEmpty(indentAsString)) {
            return paddingAsThickness;
         }

         // Indentation must be an integer text, otherwise conversion throws.
         var propertyIndentation = System.Convert.ToInt32(indentAsString);
         // Each indentation level adds 10 to the left padding; "5,2,5,2" with level 2 gives a left
         // of 25.
         paddingAsThickness.Left = paddingAsThickness.Left + 10 * propertyIndentation;

         // Return merged padding.
         return paddingAsThickness;
      }

      public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
         throw new NotImplementedException();
      }

      #endregion
   }
}
