/*
 * Groups three repository references, main switch repositories for IEC and UL plus an IEC load
 * group repository, as settable properties with no defaults or checks.
 */
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Initializing.Arguments
{
    public class CpdModuleRepositoriesArguments
    {
        #region Properties
        public IMainSwitchIecRepository MainSwitchIecRepository { get; set; }
        public IMainSwitchUlRepository MainSwitchUlRepository { get; set; }
        public ILoadGroupCbIecRepository LodGroupCbIecRepository { get; set; }

        #endregion Properties
    }
}
