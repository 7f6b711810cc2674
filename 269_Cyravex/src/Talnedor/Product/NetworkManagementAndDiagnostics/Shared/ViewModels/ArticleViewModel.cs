/*
 * Holds an article's Mlfb and Id, both fixed at construction and exposed read-only.
 */
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.Shared.ViewModels;

public class ArticleViewModel : ViewModelBase
{
    public ArticleViewModel(string mlfb, string id)
    {
        Mlfb = mlfb;
        Id = id;
    }

    public string Id { get; }
    public string Mlfb { get; }
}
