/*
 * Extends the Sinumerik device with a lookup of the mlfb of its applicable CNC software.
 */
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules
{
    internal interface ISinumerik828DDevice : ISinumerikDevice
    {
        string GetApplicableCncSoftwareMlfb();
    }
}
