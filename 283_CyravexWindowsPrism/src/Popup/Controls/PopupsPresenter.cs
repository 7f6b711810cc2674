// The shell's popup area (Shell.xaml): shows the popups on top of the shell; below a modal popup a shade
// takes the input away from the shell.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cyravex.Windows.Prism.Popup.Controls
{
    public class PopupsPresenter : Grid, IPopupPresenter
    {
        private readonly Dictionary<PopupControl, UIElement> _shades = new Dictionary<PopupControl, UIElement>();

        public PopupsPresenter()
        {
            Current = this;
        }

        // The presenter the popup service uses when no master presenter has been registered with it.
        public static PopupsPresenter Current { get; private set; }

        public bool IsMaster => true;

        public void Add(PopupControl popup, bool modal)
        {
            if (modal)
            {
                var shade = new Border { Background = new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0)) };
                _shades[popup] = shade;
                Children.Add(shade);
            }
            Children.Add(popup);
        }

        public void Remove(PopupControl popup)
        {
            Children.Remove(popup);
            if (_shades.Remove(popup, out var shade))
            {
                Children.Remove(shade);
            }
        }
    }
}
