/*
 * Bindable group of options with a name and a visibility flag; both notify the view when changed.
 */
using System.ComponentModel;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Common.UI.DataTypes
{
    public class OptionGroupViewModel : BindableBase
    {
        private string _groupName;

        public string GroupName
        {
            get => _groupName;
            set => SetProperty(ref _groupName, value);
        }

        private bool _isVisible;

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        /// <summary>
        /// Plain property: replacing the list raises no change notification.
        /// </summary>
        public BindingList<OptionViewModel> Options { get; set; }
    }
}
