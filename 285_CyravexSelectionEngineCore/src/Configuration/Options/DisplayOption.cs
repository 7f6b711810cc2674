// DisplayOption: an option shown on a page, with its display name, visibility and change notification (the common
// part of the selection engine's string, selection and article options; missing from the first commit).
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cyravex.SelectionEngine.Core.Configuration.Options
{
    public abstract class DisplayOption : ConfigurationPart, INotifyPropertyChanged
    {
        private string _displayName;
        private string _description;
        private bool _isVisible = true;

        protected DisplayOption(string textId = "") : base(textId)
        {
            _displayName = textId ?? string.Empty;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string DisplayName
        {
            get => _displayName;
            set => SetField(ref _displayName, value);
        }

        public string Description
        {
            get => _description;
            set => SetField(ref _description, value);
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => SetField(ref _isVisible, value);
        }

        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
