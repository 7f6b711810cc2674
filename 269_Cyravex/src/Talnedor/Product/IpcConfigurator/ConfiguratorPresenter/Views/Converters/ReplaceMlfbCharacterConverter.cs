/*
 * Masks parts of a bound text, using exactly three bound values: the text and a sequence of
 * IpcOptionViewModel, with the third value only counted. It collects the ParentSorting of each
 * option that has invalid-option text. Every occurrence of those strings in the text is then
 * replaced with "#". Missing inputs give null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Cyravex.Text;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ViewModels;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Views.Converters
{
  class ReplaceMlfbCharacterConverter : System.Windows.Data.IMultiValueConverter
  {
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      if (values == null || values.Length != 3) return null;
      // A null first value yields null and is caught by the empty check.
      var value = values[0]?.ToString();
      if (string.IsNullOrEmpty(value)) return null;
      if (!(values[1] is IEnumerable<IpcOptionViewModel> options)) return null;

      var sortings = options
        .Where(option => !string.IsNullOrEmpty(option.InvalidOptionText))
        .Select(item => item.ParentSorting)
        .ToList();

      // With no invalid options the text is returned unchanged.
      if (!sortings.Any()) return value;
      foreach (var sorting in sortings)
      {
        // Replace swaps every occurrence, in list order, so "AB12-12" with sorting "12" becomes
        // "AB#-#"; a later sorting can also match inside text left by earlier replacements.
        value = value.Replace(sorting, "#");
      }

      return value;
    }

    /// <summary>
    /// Only the forward conversion is supported.
    /// </summary>
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
