/*
 * Places a UL load symbol that has two input terminals, computing both connection points from the
 * symbol's position and width.
 */
using System.Collections.Generic;
using System.Windows;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// Ul specific load view model
    /// </summary>
    internal class LoadUlDualConnectViewModel : LoadViewModel
    {
        public Point ConnectionPointInput2 { get; set; }

        public LoadUlDualConnectViewModel(double left, double top, ICpdService cpdService,
            IElectricalLoadUl electricalLoadUl, IList<string> propertiesToDisplay, UIElement loadIcon)
            : base(cpdService, electricalLoadUl, propertiesToDisplay, loadIcon)
        {
            Left = left;
            Top = top;
            // The inputs sit at one third and two thirds of the Width already set when this runs,
            // 21 units below the top; e.g. Width 60, Left 100, Top 40 gives (120, 61) and (140,
            // 61).
            ConnectionPointInput = new Point(Width * (2.0 / 6) + Left, Top + 21);
            ConnectionPointInput2 = new Point(Width * (4.0 / 6) + left, Top + 21);
        }
    }
}
