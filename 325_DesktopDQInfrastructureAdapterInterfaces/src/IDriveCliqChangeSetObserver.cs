// The change-set observer of the DRIVE-CLiQ topology; 157 implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.DQ.Infrastructure.Adapter.Interfaces;

public interface IDriveCliqChangeSetObserver : IChangeSetObserver
{
}
