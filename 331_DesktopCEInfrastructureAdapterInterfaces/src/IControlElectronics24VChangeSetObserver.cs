// The change-set observer of the 24 V control-electronics devices; 115's ControlElectronics24V.ControlElectronics24VChangeSetObserver implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.CE.Infrastructure.Adapter.Interfaces;

public interface IControlElectronics24VChangeSetObserver : IChangeSetObserver
{
}
