using System;

namespace Desktop.Motor.UI.Frontend.Common
{
    /// <summary>
    /// Event arguments for when a motor selection changes.
    /// </summary>
    public class MotorSelectionChangedEventArgs<TBaseTypeListItemViewModel> : EventArgs
    {
        /// <summary>
        /// Carries the base-type list item that became selected; the type parameter lets each motor
        /// list use its own item view model.
        /// </summary>
        public MotorSelectionChangedEventArgs(TBaseTypeListItemViewModel baseTypeListItemViewModel)
        {
            this.BaseTypeListItemViewModel = baseTypeListItemViewModel;
        }

        public TBaseTypeListItemViewModel BaseTypeListItemViewModel { get; set; }
    }
}
