/*
 * Binds the generic main switch repository to the UL interface and model, adding nothing to the
 * base behaviour.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch
{
    public class MainSwitchUlRepository : MainSwitchRepositoryBase<IMainSwitchUl, MainSwitchUlModel>, IMainSwitchUlRepository
    {
        public MainSwitchUlRepository(ICpdServiceContainer service) : base(service)
        {
        }
    }
}
