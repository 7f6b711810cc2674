using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.ViewModels;

/// <summary>
/// The ViewModel for a Article in ArticleComparer List
/// </summary>
internal class ArticleViewModel : ViewModelBase
{
    #region Construction and Destruction

    /// <summary>
    /// The constructor of a article of a product group
    /// </summary>
    /// <param name="mlfb"></param>
    /// <param name="selected"></param>
    public ArticleViewModel(string mlfb, bool selected)
    {
        // Stores both values as given; a null or empty Mlfb is accepted here and only reaches the
        // compare table if the caller passes it on.
        Selected = selected;
        Mlfb = mlfb;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// The MLFB of a Product
    /// </summary>
    public string Mlfb { get; private set; }

    /// <summary>
    /// Is Articel Selected
    /// </summary>
    public bool Selected { get; set; }

    #endregion
}
