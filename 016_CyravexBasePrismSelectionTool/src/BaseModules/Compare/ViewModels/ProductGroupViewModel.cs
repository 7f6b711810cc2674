using System.Collections.ObjectModel;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.ViewModels;

/// <summary>
/// The ViewModel for a ProductGroup in Compare List
/// </summary>
internal class ProductGroupViewModel : ViewModelBase
{
    #region Construction and Destruction

    /// <summary>
    /// The constructor of a ProductGroup
    /// </summary>
    /// <param name="groupId"></param>
    /// <param name="number"></param>
    public ProductGroupViewModel(string groupId, int number)
    {
        // Articles starts empty and is filled by the caller; the collection is never replaced
        // after construction.
        GroupId = groupId;
        Articles = new ObservableCollection<ArticleViewModel>();
        Number = number;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// The ArticleViewModel of ProductGroup
    /// </summary>
    public ObservableCollection<ArticleViewModel> Articles { get; private set; }

    /// <summary>
    /// The GroupId from Datebase
    /// </summary>
    public string GroupId { get; private set; }

    /// <summary>
    /// A numeric value supplied by the caller and kept unchanged.
    /// </summary>
    public int Number { get; private set; }

    #endregion
}
