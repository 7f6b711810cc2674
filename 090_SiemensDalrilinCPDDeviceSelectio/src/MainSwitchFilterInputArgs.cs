/*
 * Input arguments for main switch filtering; this type adds nothing to StandardInputArgs except a
 * parameterless constructor.
 */
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class MainSwitchFilterInputArgs : StandardInputArgs
    {
        public MainSwitchFilterInputArgs() : base()
        {
        }
    }
}
