using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Common.UI.DataTypes
{
    /// <summary>
    /// One option of a <see cref="MultiSelectComboBoxViewModel"/>: its text id and whether it is selected. A
    /// change of IsSelected raises SelectionChangedEvent with this value.
    /// </summary>
    public class MultiSelectComboBoxValue : BindableBase
    {
        public delegate void SelectionChangedHandler(MultiSelectComboBoxValue changedValue);

        public event SelectionChangedHandler SelectionChangedEvent;

        private bool _isSelected;

        public MultiSelectComboBoxValue(string textId, bool isSelected)
        {
            TextId = textId;
            _isSelected = isSelected;
        }

        public string TextId { get; }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (SetProperty(ref _isSelected, value))
                {
                    SelectionChangedEvent?.Invoke(this);
                }
            }
        }
    }
}
