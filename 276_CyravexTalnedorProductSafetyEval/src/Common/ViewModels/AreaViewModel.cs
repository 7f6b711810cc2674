using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Mvvm;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Common.ViewModels
{
    /// <summary>
    /// Encapsulates an <see cref="Area"/> to be presented in a view.
    /// </summary>
    internal class AreaViewModel : ViewModelBase
    {
        internal readonly Area Area;

        public AreaViewModel(Area area)
        {
            Area = area;
        }

        /// <summary>
        /// Also <see cref="Area"/> was changed.
        /// </summary>
        public string Name
        {
            get => Area.Name;
            // Writes straight through to the wrapped Area and raises the notification even when
            // the name is unchanged.
            set
            {
                Area.Name = value;

                OnPropertyChanged(nameof(Name));
            }
        }
    }
}
