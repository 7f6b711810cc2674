// Missing class of the safety-evaluation plug-in (written from its view models): the base of its view models.
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm
{
    /// <summary>
    /// Base of the plug-in's view models: tells the view of changed properties, and is reset when
    /// the module it belongs to is left.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises <see cref="PropertyChanged"/>; without a name, for the calling property.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Releases what the view model registered while it was shown; view models that register
        /// nothing have nothing to release.
        /// </summary>
        public virtual void Reset()
        {
        }
    }
}
