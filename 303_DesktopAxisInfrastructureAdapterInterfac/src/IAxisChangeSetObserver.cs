// The change-set observer of the axes; 100's Observer.AxisChangeSetObserver implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.Axis.Infrastructure.Adapter.Interfaces;

public interface IAxisChangeSetObserver : IChangeSetObserver
{
}
