/*
 * A selectivity module identified by its article number, with per-channel current, output count
 * and the option it belongs to.
 */
using System.Diagnostics;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.ValueObjects.PowerFailureBridging;

[DebuggerDisplay("MLFB={ArticleNumber}, OutputCurrentPreChannel={OutputCurrentPreChannel.AsString(showSymbol:true)}, OutputsCount={OutputsCount.ToString()}")]
public class SelectivityModule : ISelectivityModule
{
    public SelectivityModule(string articleNumber)
    {
        ArticleNumber = articleNumber;
    }

    public string ArticleNumber { get; }

    /// <summary>
    /// This is recomputed on every read from the two settable factors. For example, 4 outputs at
    /// 2.5 A give 10 A.
    /// </summary>
    public ValueWithUnit OutputCurrent => OutputCurrentPreChannel * OutputsCount;

    public ValueWithUnit OutputCurrentPreChannel { get; set; }

    public ValueWithUnit OutputsCount { get; set; }

    public UserSelectionConfiguratorOptionalString Option { get; set; }
}
