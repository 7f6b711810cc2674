using System.Windows;
using System.Windows.Controls;
using Desktop.Motor.UI.Frontend.Common.ViewModels;

namespace Desktop.Motor.UI.Frontend.Common.Views
{
    /// <summary>
    /// Chooses the footer template only for items that report IsHintItem; every other item,
    /// including null or foreign types, gets the motor base type template.
    /// </summary>
    public class TemplateSelector4BaseTypeList : DataTemplateSelector
    {
        public DataTemplate Template4MotorBaseTypeItem { get; set; }
        public DataTemplate Template4FooterItem { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item is IBaseTypeListItemViewModelBase listItem && listItem.IsHintItem)
            {
                return Template4FooterItem;
            }

            return Template4MotorBaseTypeItem;
        }
    }
}
