/*
 * Code-behind for a popup editor view: the constructor loads its markup, and a mouse-button
 * handler moves keyboard focus onto the popup itself.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.SelectionEngine.Wpf.Views
{
    public partial class BlockListItemEditorPopUpView : PopupControl, IComponentConnector
    {
        public BlockListItemEditorPopUpView()
        {
            InitializeComponent();
        }

        private void LoseFocus(object sender, MouseButtonEventArgs e)
        {
            // The handler does nothing until the control is loaded, so it never calls Focus before
            // that.
            if (!IsLoaded)
            {
                return;
            }

            Focus();
        }
    }
}
