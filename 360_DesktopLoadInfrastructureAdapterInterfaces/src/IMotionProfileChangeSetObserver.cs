// The change-set observer of the motion profiles; 170 implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.Load.Infrastructure.Adapter.Interfaces;

public interface IMotionProfileChangeSetObserver : IChangeSetObserver
{
}
