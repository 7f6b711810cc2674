/*
 * Bindable state of one configurable option: its names, visibility and read-only flags, info
 * button and tooltip data, rendering style, the list of possible values and the chosen one.
 * Properties that use SetProperty notify the view only on a real change. OptionId,
 * IButtonClickCommand and OptionValueList are plain properties and do not notify.
 */
using System.ComponentModel;
using System.Windows.Input;
using Microsoft.Practices.Prism.Mvvm;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Common.UI.DataTypes
{
    public class OptionViewModel : BindableBase
    {
        public string OptionId { get; set; }

        private string _groupName;

        public string GroupName
        {
            get => _groupName;
            set => SetProperty(ref _groupName, value);
        }

        private string _optionName;

        public string OptionName
        {
            get => _optionName;
            set => SetProperty(ref _optionName, value);
        }

        private bool _isLabelRenderingOn;

        public bool IsLabelRenderingOn
        {
            get => _isLabelRenderingOn;
            set => SetProperty(ref _isLabelRenderingOn, value);
        }

        /// <summary>
        /// Stored separately from SelectedItem; setting SelectedItem does not update this flag, so
        /// callers keep the two in step.
        /// </summary>
        private bool _isSelectedNotNull;

        public bool IsSelectedNotNull
        {
            get => _isSelectedNotNull;
            set => SetProperty(ref _isSelectedNotNull, value);
        }

        private bool _isInfoButtonVisible;

        public bool IsInfoButtonVisible
        {
            get => _isInfoButtonVisible;
            set => SetProperty(ref _isInfoButtonVisible, value);
        }

        private string _helpPath;

        public string HelpPath
        {
            get => _helpPath;
            set => SetProperty(ref _helpPath, value);
        }

        /// <summary>
        /// Assign this before the view binds, since a later assignment raises no notification.
        /// </summary>
        public ICommand IButtonClickCommand { get; set; }

        /// <summary>
        /// Separate from IsInfoButtonVisible; each flag is set on its own.
        /// </summary>
        private bool _isInfoTooltipVisible;

        public bool IsInfoTooltipVisible
        {
            get => _isInfoTooltipVisible;
            set => SetProperty(ref _isInfoTooltipVisible, value);
        }

        private string _tooltip;

        public string Tooltip
        {
            get => _tooltip;
            set => SetProperty(ref _tooltip, value);
        }

        public BindingList<OptionValueViewModel> OptionValueList { get; set; }

        /// <summary>
        /// Not checked against OptionValueList, so any value object can be assigned, including
        /// null.
        /// </summary>
        private OptionValueViewModel _selectedItem;

        public OptionValueViewModel SelectedItem
        {
            get => _selectedItem;
            set => SetProperty(ref _selectedItem, value);
        }

        /// <summary>
        /// The enum type comes from the imported configuration engine interface namespace.
        /// </summary>
        private RenderTypes _renderType;

        public RenderTypes RenderType
        {
            get => _renderType;
            set => SetProperty(ref _renderType, value);
        }

        private bool _isVisible;

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        private bool _isReadOnly;

        public bool IsReadOnly
        {
            get => _isReadOnly;
            set => SetProperty(ref _isReadOnly, value);
        }

        /// <summary>
        /// Independent text value; it is not derived from SelectedItem.
        /// </summary>
        private string _value;
        public string Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }
    }
}
