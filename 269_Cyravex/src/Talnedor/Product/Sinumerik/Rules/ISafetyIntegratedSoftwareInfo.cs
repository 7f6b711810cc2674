/*
 * Holds two settable software entries, one for axes and spindles and one for multiple axes and
 * spindles.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.Rules
{
    internal interface ISafetyIntegratedSoftwareInfo
    {
        SoftwareInfo AxesAndSpindleSoftware { get; set; }
        SoftwareInfo MultipleAxesAndSpindleSoftware { get; set; }
    }
}
