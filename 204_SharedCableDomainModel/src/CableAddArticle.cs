using System;

namespace Shared.Cable.DomainModel;

/// <summary>
/// As a record it gets compiler-generated value equality over all five properties, so articles with
/// identical fields are equal and hash alike.
/// </summary>
public record CableAddArticle
{
    #region Attribute

    //add articles exist in three cases:
    //- Cable = Ca
    //- Cable = Cp but not all conductor types/cores are usable per CP
    //- Extension cable = Extension has own add article
    public CableAddArticleType CableAddArticleType { get; }
    public string OrderNumber { get; }
    public bool IsSiemens { get; }
    public string Manufacturer { get; }
    public string ArticleText { get; }

    #endregion

    #region Constructor

    //no CoresDescription and lengths needed
    public CableAddArticle(CableAddArticleType cableAddArticleType,
        string orderNumber, bool isSiemens, string manufacturer, string articleText)
    {
        OrderNumber = orderNumber;
        IsSiemens = isSiemens;
        Manufacturer = manufacturer;
        ArticleText = articleText;
        CableAddArticleType = cableAddArticleType;
    }

    #endregion
}
