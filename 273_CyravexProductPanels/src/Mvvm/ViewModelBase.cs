/*
 * Base for view models: derived classes call OnPropertyChanged to tell bound views a property
 * changed.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cyravex.Product.Panels.Mvvm
{
    internal class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Called from a property setter with no argument, the setter's property name is passed
        /// automatically.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
