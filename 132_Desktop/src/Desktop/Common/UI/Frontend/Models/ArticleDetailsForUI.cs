using System.Windows.Media.Imaging;

namespace Desktop.Common.UI.Frontend.Models;

/// <summary>
/// Data class for the article with additional information needed by GUI.
/// </summary>
public class ArticleDetailsForUI
{
    #region Properties
    /// <summary>
    /// Orderable order number of an article
    /// </summary>
    public string OrderNumber { get; }

    /// <summary>
    /// Gets the description of an article.
    /// </summary>
    public string Description { get; }

    /// <summary>
    /// Gets the image of an article.
    /// </summary>
    public BitmapSource ProductIcon { get; }
    #endregion

    #region Constructors
    public ArticleDetailsForUI(string orderNumber, string description, BitmapSource productIcon)
    {
        OrderNumber = orderNumber;
        Description = description;
        ProductIcon = productIcon;
    }

    /// <summary>
    /// Empty strings and an empty image let bindings show a blank article without null checks.
    /// </summary>
    public ArticleDetailsForUI()
    {
        OrderNumber = "";
        Description = "";
        ProductIcon = new BitmapImage();
    }
    #endregion
}
