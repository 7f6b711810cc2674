using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.Common;
using System.Windows;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// Base class for the sld diagram elements' viewmodels. Dispose method should be overridden to dispose objects
    /// that view model holds. Those are normally any kind(LV or UL) electrical load(for load elements), or electrical
    /// net of load or infeed(for tap off and infeed).
    /// </summary>
    public class SldViewModelBase : ViewModelBase
    {
        #region Variables

        /// <summary>
        /// Position and size are in the diagram's layout units. Left and Top place the element,
        /// while the connection points are absolute positions used to route ConnectionViewModel
        /// lines.
        /// </summary>
        private double m_Width;
        private double m_Height;
        private Point m_ConnectionPointInput;
        private Point m_ConnectionPointOutput;
        private double m_Left;
        private double m_Top;
        #endregion

        #region Getters&Setters
        public double Width
        {
            get => m_Width;
            set
            {
                m_Width = value;
                OnPropertyChanged();
            }
        }

        public double Height
        {
            get => m_Height;
            set
            {
                m_Height = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each setter raises a change notification even when the value is the same, so bound lines
        /// redraw on every assignment.
        /// </summary>
        public Point ConnectionPointInput
        {
            get => m_ConnectionPointInput;
            set
            {
                m_ConnectionPointInput = value;
                OnPropertyChanged();
            }
        }

        public Point ConnectionPointOutput
        {
            get => m_ConnectionPointOutput;
            set
            {
                m_ConnectionPointOutput = value;
                OnPropertyChanged();
            }
        }

        public double Left
        {
            get => m_Left;
            set
            {
                m_Left = value;
                OnPropertyChanged();
            }
        }

        public double Top
        {
            get => m_Top;
            set
            {
                m_Top = value;
                OnPropertyChanged();
            }
        }

        public string AutomationIdSymbol { get; set; }

        public string AutomationIdProperties { get; set; }
        #endregion
    }
}
