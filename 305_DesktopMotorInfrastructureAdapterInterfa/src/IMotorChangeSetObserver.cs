// The change-set observer of the motors; 180 implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.Motor.Infrastructure.Adapter.Interfaces;

public interface IMotorChangeSetObserver : IChangeSetObserver
{
}
