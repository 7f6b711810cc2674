using System.Windows;

namespace Desktop.Motor.UI.Frontend.Views
{
    /// <summary>
    /// Deriving from Freezable lets an instance declared as a resource inherit the DataContext, so
    /// elements outside the visual tree can bind through Data.
    /// </summary>
    public class BindingProxy : Freezable
    {

        /// <summary>
        /// Freezable requires this override so that clones are of the same type.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        public object Data
        {
            get { return (object)GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Data.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new PropertyMetadata(null));
    }
}
