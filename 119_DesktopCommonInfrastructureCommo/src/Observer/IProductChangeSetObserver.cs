// The change-set observer of the selected products (article changes); 129 implements it, 190 registers it.
using Shared.Common.PlugIn.ChangeHandling;

namespace Desktop.Common.Infrastructure.Commons.Observer;

public interface IProductChangeSetObserver : IChangeSetObserver
{
}
