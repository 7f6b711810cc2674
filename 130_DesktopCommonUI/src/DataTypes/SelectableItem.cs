/*
 * Bindable selectable entry with an id, display content and check, selectable and disabled flags;
 * every property notifies the view through SetProperty on change.
 */
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Common.UI.DataTypes
{
    public class SelectableItem : BindableBase
    {
        /// <summary>
        /// These default to null and false until set.
        /// </summary>
        private string _id;
        private string _content;
        private bool _isChecked;
        private bool _isSelectable;
        private bool _isDisabled;


        public bool IsSelectable
        {
            get => _isSelectable;
            set => SetProperty(ref _isSelectable, value);
        }


        public string Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }


        public string Content
        {
            get => _content;
            set => SetProperty(ref _content, value);
        }


        /// <summary>
        /// The flags are independent: checking is not blocked here by IsDisabled or by a false
        /// IsSelectable.
        /// </summary>
        public bool IsChecked
        {
            get => _isChecked;
            set => SetProperty(ref _isChecked, value);
        }


        public bool IsDisabled
        {
            get => _isDisabled;
            set => SetProperty(ref _isDisabled, value);
        }
    }
}
