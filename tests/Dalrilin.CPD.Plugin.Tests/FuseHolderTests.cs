using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse;
using Xunit;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// The fuse holders that the fuse and accessories pages of a fused IEC feeder offer (the plug-in's FuseHolderCreator, reading
/// 091's FuseHolderProvider), with their I²t in the units 094 gives: A2.s for 3NH, kA2.s for the 3NP1 closed switch.
/// </summary>
public class FuseHolderTests
{
    // Size NH3, which no other test's fuse has, so no other feeder gets these holders.
    private static readonly Dictionary<string, (string Table, Dictionary<string, string> Values)> CatalogueRows = new()
    {
        ["3NH3430"] = ("3NH", new()
        {
            [FuseHolder3NH.NumberOfPoles.Key] = "3", [FuseHolder3NH.SupportedFuseSizes.Key] = "NH3", [FuseHolder3NH.OperationalCurrent.Key] = "630",
            [FuseHolder3NH.MaxI2t.Key] = "1500000",
        }),
        ["3NP1164-1DA20"] = ("3NP1", new() { [FuseSwitch3NP1.SupportedFuseSizes.Key] = "NH3", [FuseSwitch3NP1.MaxI2tClosedSwitch.Key] = "2.5" }),
    };

    [Fact]
    public void A_fuse_holder_reads_its_i2t_in_the_units_of_the_catalogue()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost();
        var creator = ((IAccessoriesCreators)typeof(CpdDesktopPlugin).GetField("m_AccessoriesCreators", BindingFlags.NonPublic | BindingFlags.Instance)!
            .GetValue(host.Plugin)!).FuseHolderCreator;

        var holders = creator.GetAllFuseHolders().ToList();

        Assert.Equal(1.5e6, holders.Single(h => h.Mlfb == "3NH3430").MaxI2tAt400V.GetDouble(Unit.SquareAmpereSecond));
        Assert.Equal(2.5e6, ((FuseHolder)holders.Single(h => h.Mlfb == "3NP1164-1DA20")).MaxI2t.GetDouble(Unit.SquareAmpereSecond));
    }
}
