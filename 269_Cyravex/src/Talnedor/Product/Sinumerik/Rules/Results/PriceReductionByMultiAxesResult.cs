/*
 * Captures four software Mlfbs from the multi-axes software info when the result is created.
 * PriceReductionByMultiAxesInvestigator forwards them in property order as indexes 0 to 3.
 */
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Results;

internal class PriceReductionByMultiAxesResult : BaseResult
{
    public PriceReductionByMultiAxesResult(ISinumerikDevice device, IMultiAxesSoftwareInfo softwareInfo)
        :base(device)
    {
        // Each info entry must be non-null here, or construction throws before the result exists.
        CompatibleAxesSoftware = softwareInfo.AxesAndSpindleSoftware.Mlfb;
        CompatiblePosAxesSoftware = softwareInfo.PosAxesSoftware.Mlfb;
        CompatibleChannelSoftware = softwareInfo.ChannelSoftware.Mlfb;
        CompatibleMultiSoftware = softwareInfo.MultipleAxesAndSpindleSoftware.Mlfb;
    }

    public string CompatibleAxesSoftware { get; }
    public string CompatiblePosAxesSoftware { get; }
    public string CompatibleChannelSoftware { get; }
    public string CompatibleMultiSoftware { get; }
}
