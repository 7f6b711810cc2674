/*
 * Project tree command for IEC infeeds. It opens the add-feeder dialog on the target group and,
 * once the dialog reports its selection, jumps to the electrical load of the single added load
 * feeder.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed.Commands;

using System.Collections.Generic;
using System.Linq;

using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

public class CreateIecLoadFeederProjectTreeCommand : CreateLoadFeederProjectTreeCommandBase
{
    private readonly IInfeedIecHelper m_InfeedHelper;
    private readonly INavigationService m_NavigationService;

    public CreateIecLoadFeederProjectTreeCommand(IInfeedIecHelper infeedHelper, INavigationService navigationService)
    {
        m_InfeedHelper = infeedHelper;
        m_NavigationService = navigationService;
    }

    protected override void CreateLoadFeeder(IReadOnlyGroup groupToCreateIn)
    {
        m_InfeedHelper.ShowAddFeederDialog(groupToCreateIn, "Infeed ProjectTree", OnLoadFeedersSelected);
    }

    private void OnLoadFeedersSelected(IGraph graph, IEnumerable<IFeederGroup> feederGroups)
    {
        // Collects the IEC load feeders chosen directly together with those nested inside chosen
        // load groups.
        var loadFeeders = feederGroups.OfType<LoadFeederIecModel>().Concat(feederGroups.OfType<LoadGroupIecModel>().SelectMany(lg => lg.LoadFeeders.OfType<LoadFeederIecModel>()));

        // Navigation happens only when exactly one feeder results; zero or several feeders leave
        // the view unchanged.
        if (loadFeeders.Count() == 1)
        {
            var electricalLoad = loadFeeders.First()?.ElectricalLoad;
            if (electricalLoad is not null)
            {
                m_NavigationService.Navigate(electricalLoad);
            }
        }
    }
}
