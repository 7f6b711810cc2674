// Implementing part of the partial property SelectedTypeOfMainSwitch, missing from this part (written like the view model's other selections).
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.ViewModels;

public partial class MainSwitchConfiguratorViewModel
{
    public partial MainSwitchType SelectedTypeOfMainSwitch
    {
        get => m_SelectedTypeOfMainSwitch;
        set
        {
            if (!SetAndNotify(ref m_SelectedTypeOfMainSwitch, value))
            {
                return;
            }

            // The 3VA or the 3LD settings are shown to match the chosen type; results of the old type no longer apply.
            UpdateMainSwitchRatedCurrentGroupBoxVisibility(value);
            ClearResults();
            Save();
        }
    }
}
