/*
 * User control that loads its markup and exposes a Master dependency property holding an IMaster,
 * so the value can be set or bound.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Cyravex.SelectionEngine.Core;

namespace Cyravex.Base.SelectionEngine.Wpf.Views
{
    public partial class MasterPresenter : UserControl, IComponentConnector
    {
        /// <summary>
        /// Registered with a null default, so Master reads null until a value is set or bound.
        /// </summary>
        public static readonly DependencyProperty MasterProperty = DependencyProperty.Register
            (nameof(Master), typeof(IMaster), typeof(MasterPresenter), new PropertyMetadata(null));

        public MasterPresenter()
        {
            InitializeComponent();
        }

        public IMaster Master
        {
            get { return (IMaster) GetValue(MasterProperty); }
            set { SetValue(MasterProperty, value); }
        }
    }
}
