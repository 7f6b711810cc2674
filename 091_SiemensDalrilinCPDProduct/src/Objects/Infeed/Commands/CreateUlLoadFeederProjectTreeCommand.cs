/*
 * UL counterpart of the IEC project tree command. It opens the UL add-feeder dialog on the target
 * group and, when the dialog returns exactly one UL load feeder, navigates to that feeder's
 * electrical load.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed.Commands;

using System.Collections.Generic;
using System.Linq;

using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

public class CreateUlLoadFeederProjectTreeCommand : CreateLoadFeederProjectTreeCommandBase
{
    private readonly IInfeedUlHelper m_InfeedHelper;
    private readonly INavigationService m_NavigationService;

    public CreateUlLoadFeederProjectTreeCommand(IInfeedUlHelper infeedHelper, INavigationService navigationService)
    {
        m_InfeedHelper = infeedHelper;
        m_NavigationService = navigationService;
    }

    protected override void CreateLoadFeeder(IReadOnlyGroup groupToCreateIn)
    {
        m_InfeedHelper.ShowAddFeederDialog(groupToCreateIn, "Infeed ProjectTree", OnLoadFeedersSelected);
    }

    private void OnLoadFeedersSelected(IGraph graph, IEnumerable<LoadFeederUlModel> loadFeeders)
    {
        // Count and First each enumerate loadFeeders; with zero feeders or more than one, nothing
        // happens.
        if (loadFeeders.Count() == 1)
        {
            // A null feeder, or one without an electrical load, is skipped.
            var electricalLoad = loadFeeders.First()?.ElectricalLoad;
            if (electricalLoad is not null)
            {
                m_NavigationService.Navigate(electricalLoad);
            }
        }
    }
}
