/*
 * Combines several bound unit values into one by returning the largest UnitId among them, ignoring
 * any value that is not a UnitId. If any binding has no value yet, the result is unset.
 * ConvertBack sends one chosen UnitId back to every source. ProvideValue returns the instance
 * itself, so the converter can be written inline in XAML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Load.UI.Frontend.LoadCycle.Views
{
    public class GearBoxUnitConverter : MarkupExtension, IMultiValueConverter
    {
        #region Implementation of IMultiValueConverter

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One unresolved binding makes the whole result unset, so the target is not given a
            // maximum over only some of the units.
            if (values.Contains(DependencyProperty.UnsetValue)) { return DependencyProperty.UnsetValue; }

            // find the biggest unit
            var setVals = new List<UnitId>(values.Length);
            foreach (var value in values)
            {
                if (value is UnitId itemVal)
                {
                    UnitId unwrapped = itemVal;
                    setVals.Add(unwrapped);
                }
            }
            // Max orders the collected units with the default comparer for UnitId.
            return setVals.Max();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // needed to convert wrapped values
            if (value is UnitId actVal)
            {
            var setVals = new List<object>(targetTypes.Length);
                // Every source binding receives the same unit; a value that is not a UnitId makes
                // the method return null.
                for (int i = 0; i < targetTypes.Length; i++) { setVals.Add(actVal); }
            return setVals.ToArray();
            }
            return null;
        }

        #endregion

        #region Overrides of MarkupExtension

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning itself lets XAML use the converter as a markup extension without declaring
            // it as a resource.
            return this;
        }

        #endregion
    }
}
