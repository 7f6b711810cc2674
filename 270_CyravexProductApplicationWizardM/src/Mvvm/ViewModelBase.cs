using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cyravex.Product.ApplicationWizard.Mvvm
{
    /// <summary>
    /// Base of the wizard's view models: raises PropertyChanged; a null name tells bindings that every property changed.
    /// </summary>
    internal abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
