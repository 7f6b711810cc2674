// The change-set observer of the alien (third-party) motors; 180 implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.Motor.Infrastructure.Adapter.Interfaces.Alien;

public interface IAlienMotorChangeSetObserver : IChangeSetObserver
{
}
