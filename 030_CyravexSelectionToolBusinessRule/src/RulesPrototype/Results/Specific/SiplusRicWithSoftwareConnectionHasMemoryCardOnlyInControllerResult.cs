/*
 * Reports a SIPLUS RIC device with a software connection whose memory card sits only in the
 * controller, and derives whether a software memory card is needed.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.SiplusRic;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class SiplusRicWithSoftwareConnectionHasMemoryCardOnlyInControllerResult : BaseResult
    {
        public SiplusRicWithSoftwareConnectionHasMemoryCardOnlyInControllerResult(IBusinessObject associatedObject) : base(associatedObject)
        {
            // The cast throws InvalidCastException unless the associated object implements
            // ISiplusRicDevice.
            SoftwareDevice = (ISiplusRicDevice)associatedObject;
            // Read once here: ControllerHasMemoryCard true gives false and false gives true, and
            // later device changes are not reflected.
            UseSoftwareMemoryCard = !SoftwareDevice.ControllerHasMemoryCard;
        }

        public bool UseSoftwareMemoryCard { get; }

        public ISiplusRicDevice SoftwareDevice { get; }
    }
}
