/*
 * IEC feeder context result that adds nothing to BaseFeederFilterResult.
 */
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class IecFeederFilterResult : BaseFeederFilterResult
    {
        public IecFeederFilterResult(BaseInputArgs inputArgs) : base(inputArgs)
        {
        }
    }
}
