/*
 * Holds a line segment between two points A and B with a stroke thickness, used to draw the wires
 * between diagram symbols; moving either end raises a change notification so bound lines follow.
 */
using System.Windows;
using Siemens.Dalrilin.CPD.SLD.Common;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    public class ConnectionViewModel : ViewModelBase
    {
        public static readonly int DefaultConnectionThickness = 2;

        private Point m_A;
        private Point m_B;

        public Point A
        {
            get => m_A;
            set
            {
                m_A = value;
                OnPropertyChanged();
            }
        }

        public Point B
        {
            get => m_B;
            set
            {
                m_B = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set without a change notification, so later changes are not pushed to the view.
        /// </summary>
        public double ConnectionThickNess { get; set; }

        /// <summary>
        /// Uses DefaultConnectionThickness of 2 when no thickness is given.
        /// </summary>
        public ConnectionViewModel(Point a, Point b) : this(a, b, DefaultConnectionThickness)
        {
        }

        public ConnectionViewModel(Point a, Point b, double strokeThickness)
        {
            A = a;
            B = b;
            ConnectionThickNess = strokeThickness;
        }
    }
}
