/*
 * Picks the WPF data template for a popup's additional values: a null item gets no template, any
 * sequence of CreditViewModel gets CreditTableTemplate, and every other type throws.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels.Popups;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Popups
{
    internal class AdditionalValuesTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CreditTableTemplate
        {
            get; set;
        }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            object dataItem = item;
            if (dataItem == null)
                return null;

            if (dataItem is IEnumerable<CreditViewModel>)
                return CreditTableTemplate;          

            // Throwing here turns an unsupported value type into an exception during template
            // selection instead of an empty display.
            throw new ArgumentOutOfRangeException("additionalValues", dataItem.GetType(), $"Unsupported value type (value:'{dataItem.GetType()}')");
        }
    }
}
