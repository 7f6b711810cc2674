// The change-set observer of the axes' ramp-up input; 100's RampUp.RampUpChangeSetObserver implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.Common.Infrastructure.Adapter.Interfaces.RampUp;

public interface IRampUpChangeSetObserver : IChangeSetObserver
{
}
