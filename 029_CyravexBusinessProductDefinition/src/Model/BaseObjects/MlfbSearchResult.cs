using Cyravex.Business.Model;
using Cyravex.XGraph;

namespace Cyravex.Business.ProductDefinition.Model.BaseObjects;

/// <summary>
/// This base class is used to search objects by their mlfb. The property SearchMlfb defines the first digit of the mlfb.
/// </summary>
/// <seealso cref="XNode" />
/// <seealso cref="IBusinessObject" />
public class MlfbSearchResult : XNode, IBusinessObject
{
    #region Constructors

    /// <summary>
    /// Search node keyed by the first mlfb digit; it holds no persisted fields of its own.
    /// </summary>
    public MlfbSearchResult(string searchMlfb)
    {
        SearchMlfb = searchMlfb;
    }

    #endregion

    #region Properties

    public string SearchMlfb { get; set; }

    #endregion
}
