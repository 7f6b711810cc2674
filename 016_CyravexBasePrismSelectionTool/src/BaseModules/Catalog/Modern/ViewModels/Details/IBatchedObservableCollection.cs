// IBatchedObservableCollection: a collection that can hold back its change notifications while it is refilled (missing from the first commit).

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Details;

public interface IBatchedObservableCollection<T> : IList<T>
{
    void BeginBatch();

    void EndBatch();
}
