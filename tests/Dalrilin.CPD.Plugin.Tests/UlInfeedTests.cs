using Xunit;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>The UL infeed as the designer creates it (InfeedUlHelper.CreateNewInfeed): its main switch is not chosen yet.</summary>
public class UlInfeedTests
{
    [Fact]
    public void A_new_ul_infeed_without_a_chosen_main_switch_gives_a_conductor_ampacity_of_0()
    {
        var host = new DesignerHost();
        var infeed = host.Plugin.InfeedHelperUl.CreateNewInfeed(host.Graph, host.Store.Project, "test");

        // As the UL diagram's ConductorMinimumAmpacityUlViewModel asks it, before a main switch is chosen.
        Assert.Null(infeed.MainSwitch.SelectedMainSwitchDeviceProperties);
        Assert.Equal(0, host.Plugin.DataProvider.GetConductorMinimumAmpacityUl(infeed));
    }
}
