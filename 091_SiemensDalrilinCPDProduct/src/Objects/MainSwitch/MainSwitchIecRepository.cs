/*
 * Repository for IEC main switch models. All of its behaviour comes from MainSwitchRepositoryBase,
 * closed over the IEC interface and model types.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;

namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;

public class MainSwitchIecRepository : MainSwitchRepositoryBase<IMainSwitchIec, MainSwitchIecModel>, IMainSwitchIecRepository, IMainSwitchRepository
{
    public MainSwitchIecRepository(ICpdServiceContainer service) : base(service)
    {
    }
}
