/*
 * Text input view model. Update copies availability, text and validity from a
 * SingleInputItem<string>, and a changed Value is stored back only when it differs from the
 * provider's text.
 */
using Desktop.Common.UI.Backend.Controller.InputItems;
using Desktop.Common.UI.Backend.Interfaces;

namespace Desktop.Common.UI.Frontend.ViewModels.InputItems
{
    public class StringInputItemViewModel : InputItemBaseViewModel, IInputItemViewModel
    {
        private bool _isAvailable;
        private string _value = string.Empty;

        private SingleInputItem<string> DataProvider { get; }

        public StringInputItemViewModel(string nameTextId, string unitTextId, SingleInputItem<string> dataProvider) :
            base(nameTextId, unitTextId)
        {
            DataProvider = dataProvider;
        }

        public bool IsAvailable
        {
            get => _isAvailable;
            set => SetProperty(ref _isAvailable, value);
        }

        public string Value
        {
            get => _value;
            set
            {
                // Update assigns the provider's own text, and this comparison keeps that text from
                // being stored again.
                if (SetProperty(ref _value, value) &&
                    DataProvider.Value != value)
                {
                    DataProvider.Store(value);
                }
            }
        }

        public void Initialize()
        {
            Update();
        }

        public bool IsIncomplete()
        {
            var wizardViewModelDataProvider = DataProvider;
            // Incomplete only when a provider exists, is available, and reports its text as
            // invalid.
            return wizardViewModelDataProvider != null && DataProvider.IsAvailable && !DataProvider.IsValid;
        }

        public void Update()
        {
            IsAvailable = DataProvider.IsAvailable;
            // A null provider text is shown as an empty string.
            Value = string.IsNullOrEmpty(DataProvider.Value) ? string.Empty : DataProvider.Value;
            IsValid = DataProvider.IsValid;
        }
    }
}
