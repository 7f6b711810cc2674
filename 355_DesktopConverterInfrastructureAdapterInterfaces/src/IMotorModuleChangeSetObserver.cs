// The change-set observer of the motor modules; 140's MotorModule.MotorModuleChangeSetObserver implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.Converter.Infrastructure.Adapter.Interfaces;

public interface IMotorModuleChangeSetObserver : IChangeSetObserver
{
}
