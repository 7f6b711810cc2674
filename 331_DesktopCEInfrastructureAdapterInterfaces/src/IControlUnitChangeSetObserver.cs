// The change-set observer of the control units; 115's ControlUnit.ControlUnitChangeSetObserver implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.CE.Infrastructure.Adapter.Interfaces;

public interface IControlUnitChangeSetObserver : IChangeSetObserver
{
}
