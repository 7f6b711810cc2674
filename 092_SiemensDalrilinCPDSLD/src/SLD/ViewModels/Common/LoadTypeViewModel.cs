// Missing type of this part, written from its callers (LoadFactory's load type symbols, shown by 089's load
// configurators): the load's icon with its texts and cable length.
using System.Collections.Generic;
using System.Windows;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.Common
{
    public class LoadTypeViewModel : SldConfigViewModel
    {
        public IList<string> PropertiesToDisplay { get; }

        public UIElement LoadIcon { get; }

        public string CableLength { get; }

        public LoadTypeViewModel(IList<string> propertiesToDisplay, UIElement loadIcon, string cableLength)
        {
            PropertiesToDisplay = propertiesToDisplay ?? new List<string>();
            LoadIcon = loadIcon;
            CableLength = cableLength;
        }
    }
}
