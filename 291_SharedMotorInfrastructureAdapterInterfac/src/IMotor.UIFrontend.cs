// The device roles that 180's Motor and AlienMotor fill and 183's motor screens hand the adapters on as (expander state, equipment identifier).
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

namespace Shared.Motor.Infrastructure.Adapter.Interfaces
{
    public partial interface IMotor : IExpanderStateStoreDevice, IEquipmentInfoProvider
    {
    }

    namespace Alien
    {
        public partial interface IReadOnlyAlienMotor : IEquipmentInfoProvider
        {
        }
    }
}
