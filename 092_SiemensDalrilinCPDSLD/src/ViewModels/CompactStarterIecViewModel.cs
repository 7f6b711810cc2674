/*
 * Lays out the compact starter element on the diagram. It sets position and size, chooses a
 * starter icon from the feeder's switching technology and start type, and then places the
 * connection points. Star-delta starters get two outputs at the corners instead of one centred
 * output. A warning view model with null arguments is created only when properties are hidden.
 */
using System.Windows;
using Cyravex.Plugin.Product;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Enums;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// The ViewModel of the CompactStarter on IEC starters.
    /// </summary>
    internal class CompactStarterIecViewModel : SldViewModelBase
    {
        #region Fields
        /// <summary>
        /// Width is divided by this to find the element's horizontal centre for the input and the
        /// single output point.
        /// </summary>
        private readonly int m_Divider = 2;
        #endregion
        #region Properties
        /// <summary>
        /// Gets the compact starter starter icon.
        /// </summary>
        public UIElement StarterIcon { get; private set; }

        public Point StardeltaConnectionOutput { get; set; }

        public WarningViewModel WarningViewModel { get; set; }
        #endregion

        #region Constructor
        public CompactStarterIecViewModel(double left, double top, ICpdFeeder feeder, bool showProperties)
        {
            Left = left;
            Top = top;

            AutomationIdProperties = "DirectStarterProperties";
            AutomationIdSymbol = "DirectStarterView";
            Height = SldConstants.CompactStarterHeight;
            Width = SldConstants.CompactStarterWidth;
            // Must run before the connection points below, because a hybrid feeder widens the
            // element here and the centre is then computed from the new Width.
            StarterIcon = GetStarterIcon(feeder);
            if (showProperties is false)
            {
                WarningViewModel = new WarningViewModel(null, null, null, false);
            }

            if (feeder.StartType == StartType.StarDelta)
            {
                ConnectionPointInput = new Point(Left + (Width / m_Divider), Top);
                // Star-delta outputs sit 3 units in from each bottom corner; for Left 100 and
                // Width 40 the input is at x 120 and the outputs at x 103 and x 137.
                ConnectionPointOutput = new Point(Left + 3, Top + Height);
                StardeltaConnectionOutput = new Point(Left + Width - 3, Top + Height);
            }
            else
            {
                ConnectionPointInput = new Point(Left + (Width / m_Divider), Top);
                ConnectionPointOutput = new Point(Left + (Width / m_Divider), Top + Height);
            }
        }
        #endregion

        #region Private Methods
        private UIElement GetStarterIcon(ICpdFeeder feeder)
        {
            // Hybrid switching takes precedence over the start type and always yields the
            // motor-starter icon and width.
            if (feeder.SwitchingTechnology == FeederSwitchingTechnology.Hybrid)
            {
                Width = SldConstants.MotorStarterWidth;
                return new MotorStarterCompact();
            }

            switch (feeder.StartType)
            {
                case StartType.Direct:
                    return new DirectStarterCompact();
                case StartType.SoftStarter:
                    return new SoftStarterIcon();
                case StartType.Reversing:
                    return new ReversingStarterCompact();
                case StartType.ReversingWithSemiconductor:
                    return new SemiConductorReversingStarterCompact();
                case StartType.StarDelta:
                    return new StarDeltaStarterCompact();
                // Any other start type leaves StarterIcon null, while the layout still uses the
                // compact width.
                default:
                    return null;
            }
        }
        #endregion
    }
}
