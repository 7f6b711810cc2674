using System.Windows;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.Reporting.ViewModels.Common
{
    internal class ArrowViewModel : SldViewModelBase
    {
        public UIElement ArrowIcon { get; set; }

        /// <summary>
        /// Any arrow type other than In or Out leaves ArrowIcon null.
        /// </summary>
        public ArrowViewModel(ArrowType arrowType)
        {

            switch (arrowType)
            {
                case ArrowType.Inward:
                    ArrowIcon = new InwardArrow();
                    break;
                case ArrowType.Outward:
                    ArrowIcon = new OutwardArrow();
                    break;
            }
        }


    }
}
