/*
 * Captures two software Mlfbs from the safety integrated software info when the result is created.
 * The package investigator can then build its message from plain strings.
 */
using Cyravex.Business.SelectionTool.RulePrototype.Results;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Results;

internal class PriceReductionByMultiAxesPackageResult : BaseResult
{
    /// <summary>
    /// Only Sinumerik One devices can carry this result.
    /// </summary>
    public PriceReductionByMultiAxesPackageResult(ISinumerikOneDevice device, ISafetyIntegratedSoftwareInfo softwareInfo)
        :base(device)
    {
        CompatibleSoftware = softwareInfo.AxesAndSpindleSoftware.Mlfb;
        CompatibleMultiSoftware = softwareInfo.MultipleAxesAndSpindleSoftware.Mlfb;
    }

    public string CompatibleSoftware { get; }
    public string CompatibleMultiSoftware { get; }
}
