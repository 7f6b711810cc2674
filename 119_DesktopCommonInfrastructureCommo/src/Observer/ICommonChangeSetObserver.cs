// The change-set observer of the common notifications (equipment identifiers, configuration-engine status); 129 implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.Common.Infrastructure.Commons.Observer;

public interface ICommonChangeSetObserver : IChangeSetObserver
{
}
