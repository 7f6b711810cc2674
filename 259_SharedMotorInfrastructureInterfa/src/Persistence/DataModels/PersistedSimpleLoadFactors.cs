/*
 * Immutable storage model holding four SZDouble values: work speed and work load, once for base
 * load and once for overload.
 */
using Siemens.Sizer.Significance;

namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels;

public class PersistedSimpleLoadFactors
{
    /// <summary>
    /// Arguments come in the same order as the properties; the constructor only assigns them and
    /// does no checking.
    /// </summary>
    public PersistedSimpleLoadFactors(SZDouble baseloadWorkSpeed, SZDouble baseloadWorkLoad, SZDouble overloadWorkSpeed, SZDouble overloadWorkLoad)
    {
        BaseloadWorkSpeed = baseloadWorkSpeed;
        BaseloadWorkLoad = baseloadWorkLoad;
        OverloadWorkSpeed = overloadWorkSpeed;
        OverloadWorkLoad = overloadWorkLoad;
    }

    public SZDouble BaseloadWorkSpeed { get; }
    public SZDouble BaseloadWorkLoad { get; }
    public SZDouble OverloadWorkSpeed { get; }
    public SZDouble OverloadWorkLoad { get; }
}
