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
        /// An arrow to the previous sheet points in and one to the next sheet points out.
        /// </summary>
        public ArrowViewModel(ArrowType arrowType)
        {

            switch (arrowType)
            {
                case ArrowType.Inward:
                case ArrowType.ArrowToPreviousSheet:
                    ArrowIcon = new InwardArrow();
                    break;
                case ArrowType.Outward:
                case ArrowType.ArrowToNextSheet:
                    ArrowIcon = new OutwardArrow();
                    break;
            }
        }


    }
}
