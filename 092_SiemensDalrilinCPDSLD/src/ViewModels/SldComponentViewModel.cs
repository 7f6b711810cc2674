/*
 * Gives each diagram component a configured flag, a property text colour that switches between
 * highlighted and default, and a navigation header. The two colour methods take routed-event
 * arguments so they can be attached as event handlers. Both raise change notifications through the
 * PropertyTextColor setter.
 */
using Siemens.Dalrilin.CPD.SLD.Common;
using System.Windows;
using System.Windows.Media;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    public class SldComponentViewModel : SldViewModelBase
    {
        private bool m_PropertyDeviceConfigured;

        public bool PropertyDeviceConfigured
        {
            get => m_PropertyDeviceConfigured;
            set
            {
                m_PropertyDeviceConfigured = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts with the default text colour, so the text shows unhighlighted until
        /// ChangePropertiesTextColor runs.
        /// </summary>
        private Brush m_PropertyTextColor = SldConstants.DefaultTextColor;

        public Brush PropertyTextColor
        {
            get => m_PropertyTextColor;
            set
            {
                m_PropertyTextColor = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Plain auto-property without change notification, so a later change is not announced to
        /// bindings.
        /// </summary>
        public string NavigateHeader { get; set; }

        public void ChangePropertiesTextColor(object sender, RoutedEventArgs e)
        {
            PropertyTextColor = SldConstants.HighlightedTextColor;
        }
        /// <summary>
        /// Restores the default colour, undoing ChangePropertiesTextColor.
        /// </summary>
        public void ChangeBackPropertiesTextColor(object sender, RoutedEventArgs e)
        {
            PropertyTextColor = SldConstants.DefaultTextColor;
        }
    }
}
