// Missing type of this part, written from its callers (LoadFactory, the feeder strategies, the dual-connect loads):
// the load symbol of a feeder's single-line diagram with the property lines the factory made for it.
using System.Collections.Generic;
using System.Windows;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.ViewModels;

namespace Siemens.Dalrilin.CPD.SLD.SLD.ViewModels.Common
{
    /// <summary>
    /// A load symbol: its icon and the texts beside it. The status comes from the data provider, as for the other
    /// load view models.
    /// </summary>
    public class LoadViewModel : LoadViewModelBase
    {
        public UIElement Icon { get; }

        public LoadViewModel(ICpdService cpdService, ICpdElectricalLoad electricalLoad, IList<string> propertiesToDisplay,
            UIElement loadIcon)
            : base(0, 0, cpdService, cpdService?.CpdDataProvider?.GetStatusForLoad(electricalLoad) ?? LoadStatus.NotConfigured,
                true, null)
        {
            m_ElectricalLoad = electricalLoad;
            Icon = loadIcon;
            if (propertiesToDisplay != null)
            {
                foreach (string property in propertiesToDisplay)
                {
                    PropertiesToDisplay.Add(property);
                }
            }
        }
    }
}
