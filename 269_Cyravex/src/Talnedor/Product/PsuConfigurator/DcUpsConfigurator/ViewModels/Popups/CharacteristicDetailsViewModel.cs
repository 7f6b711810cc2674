/*
 * Holds one row for the performance popup: a title and context given at construction, an optional
 * description and extra values, and a Value whose setter raises a change notification so bound
 * views refresh.
 */
using System;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Popups
{
    internal class CharacteristicDetailsViewModel : ViewModelBase, IPerformanceCharacteristicsDetailItem, IDisposable
    {
        private object _value;

        public CharacteristicDetailsViewModel(string title, string context)
        {
            LoadTitle = title;
            LoadContext = context;
        }

        public object AdditionalValues { get; set; }
        public string Description { get; set; }

        public string LoadContext { get; set; }

        public string LoadTitle { get; }

        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                // Only Value notifies; later changes to the other properties are not announced to
                // bindings.
                OnPropertyChanged(nameof(Value));
            }
        }
    }
}
