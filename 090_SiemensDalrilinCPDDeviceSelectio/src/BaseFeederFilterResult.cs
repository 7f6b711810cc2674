/*
 * Gives feeder filter results a protected constructor that passes its input arguments unchanged to
 * BaseFilterResult.
 */
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class BaseFeederFilterResult : BaseFilterResult
    {
        protected BaseFeederFilterResult(BaseInputArgs inputArgs) : base(inputArgs)
        {
        }
    }
}
