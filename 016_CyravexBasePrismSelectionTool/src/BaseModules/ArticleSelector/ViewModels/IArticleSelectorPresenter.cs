// IArticleSelectorPresenter: the interface that ArticleSelectorViewModel implements and its callers use (missing from the first commit).
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ViewModels;

/// <summary>
/// Contract for a disposable presenter made of tree, information and summary areas. It exposes
/// layout sizes, a command and flag for going to the order list, observer hooks (NotificationFilter
/// and ObserverSubjectUpdated), and Refresh and Reset.
/// </summary>
public interface IArticleSelectorPresenter : IDisposable
{
    ArticleInformationViewModel ArticleInformationArea { get; set; }
    ArticleSummaryViewModel ArticleSummaryArea { get; set; }
    ArticleTreeViewModel ArticleTreeArea { get; set; }
    DelegateCommand GoToOrderListCommand { get; set; }
    string NavigationHeight { get; }
    double SeperatorHeight { get; }
    bool ShowGoToOrderList { get; set; }
    string SummaryHeight { get; }
    string SummaryMinHeight { get; }
    IEnumerable<IEnumerable<object>> NotificationFilter(object subject, object args);
    void ObserverSubjectUpdated(object sender, object arg);
    void Refresh();
    void Reset();
}
