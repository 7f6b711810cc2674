using System;
using System.ComponentModel;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels.Popups;
using Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Popups;
using Cyravex.Talnedor.Product.CpuAssistant.Core;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Properties;
using Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects;
using Cyravex.Windows.Controls.PropertyGrid;
using Cyravex.Windows.Prism;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.PropertyGrid;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.ViewModels
{
    internal class PropertyItemViewModel : ViewModelBase, IPropertyItem
    {
        private readonly ICpuAssistantPropertyServiceWrapper _core;

        public string WarningText { get; set; }  = string.Empty;

        public PropertyItemViewModel(ICpuAssistantPropertyServiceWrapper core, PropertyGridItem propertyInternal)
        {
            _core = core;
            PropertyInternal = propertyInternal;
        }

        /// <summary>
        /// Holds an additional info text connected to the property.
        /// </summary>
        public string Description => _core.ProgramTextProvider.GetText(PropertyInternal.Description);

        /// <summary>
        /// Holds the property item.
        /// </summary>
        public PropertyGridItemNotificationObject Property { get; private set; }

        /// <summary>
        /// Holds the value type of the property.
        /// </summary>
        public string PropertyType => PropertyInternal.ValueType;

        /// <summary>
        /// Opens a popup displaying the description property.
        /// </summary>
        public DelegateCommand ShowInfoCommand { get; private set; }

        /// <summary>
        /// Holds the description text of the filter property.
        /// </summary>
        public string Text => _core.ProgramTextProvider.GetText(PropertyInternal.TextId);

        /// <summary>
        /// Reacts to the change of the value in a filter.
        /// </summary>
        /// <param name="sender">Trigger of the change.</param>
        /// <param name="e">Event args of the thrown property changed. </param>
        private void OnFilterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is not PropertyGridItemNotificationObject property) return;

            var value = property.CurrentValue;
            // Combo boxes report the selected index as a string; it is mapped to the entry's
            // unlocalized value so the core never receives display text or an index.
            if (property.ValueType == "ComboBox")
            {
                // Gets the no localized value (by delivering an index) when the whole information has are given as event arguments.
                // For example, energy efficiency is a combo box. This methods ensures to get the no localized value of the selection.
                value = ((PropertyGridComboBoxItemNotificationObject) property).PossibleValues.ElementAt(int.Parse(property.CurrentValue)).Value as string;
            }

            _core?.ChangeProperty(property.SettingName, value);
        }

        private void OnShowInfoCommandExecute()
        {
            var model = new DescriptionViewModel(Text, Description);
            _core.PopupService.Show<DescriptionPopup>(model);
        }

        public override void Refresh()
        {
            base.Refresh();
            // Refresh builds a new grid item each time; calling it twice without Reset leaves the
            // earlier one subscribed.
            Property = PropertyGridItemNotificationObjectFactory.CreatePropertyGridItem(PropertyInternal);
            Property.PropertyChanged += OnFilterPropertyChanged;

            ShowInfoCommand = new DelegateCommand(OnShowInfoCommandExecute, () =>
            {
                // The info button is enabled only when the property has a description id.
                return !string.IsNullOrEmpty(PropertyInternal.Description);
            });
        }

        public override void Reset()
        {
            base.Reset();

            // Reset must follow Refresh, since Property is null until Refresh has run.
            Property.PropertyChanged -= OnFilterPropertyChanged;
            ShowInfoCommand = null;
        }

        public PropertyGridItem PropertyInternal { get; }

        public PropertyStates PropertyState { get; set; }
    }
}
