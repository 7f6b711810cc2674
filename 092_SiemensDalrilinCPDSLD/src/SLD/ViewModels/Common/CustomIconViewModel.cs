// Missing type of this part, written from its callers (the compact load-group diagram of the report): an icon with texts.
using System.Collections.Generic;
using System.Windows;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.Common
{
    public class CustomIconViewModel : SldComponentViewModel
    {
        public UIElement Icon { get; }

        public IList<string> PropertiesToDisplay { get; }

        public double PropertyTextBoxWidth { get; set; }

        public Thickness PropertyMargin { get; set; }

        public CustomIconViewModel(UIElement icon, IList<string> propertiesToDisplay)
        {
            Icon = icon;
            PropertiesToDisplay = propertiesToDisplay ?? new List<string>();
        }
    }
}
