using System.Windows;
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// The ViewModel for a load with two input connections.
    /// </summary>
    internal class LoadDualConnectViewModel : LoadViewModel
    {
        #region Properties

        /// <summary>
        /// Gets or sets the connect point input2. NEMA vm needs both connection Inputs.
        /// </summary>
        /// <value>
        /// The connect point input2.
        /// </value>
        public Point ConnectionPointInput2 { get; set; }

        public LoadDualConnectViewModel(double left, double top, ICpdService cpdService,
            ICpdElectricalLoad electricalLoadIec, IList<string> propertiesToDisplay, UIElement loadIcon) : base(
            cpdService, electricalLoadIec, propertiesToDisplay, loadIcon)
        {
            Left = left;
            Top = top;
            // The two inputs sit at one third and two thirds of Width, 21 units below Top; Width
            // comes from the base constructor.
            ConnectionPointInput = new Point((Width * (1d / 3)) + Left, Top + 21);
            // This line mixes the parameter left with the property Left; both hold the same value
            // here.
            ConnectionPointInput2 = new Point((Width * (2d / 3)) + left, Top + 21);
        }
        #endregion Properties
    }
}
