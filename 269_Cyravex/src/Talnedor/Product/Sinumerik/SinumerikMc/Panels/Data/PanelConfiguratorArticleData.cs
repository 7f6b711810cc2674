// ReSharper disable IdentifierTypo

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data
{
    /// <summary>
    /// One row of PanelConfiguratorArticles.json. IsCableSet decides which cable list the row
    /// joins, and the other fields become the article's bounds.
    /// </summary>
    public class PanelConfiguratorArticleData
    {
        public string Mlfb { get; set; }
        public bool IsCableSet { get; set; }
        public int DefaultValue { get; set; }
        public int Max { get; set; }
        public int Min { get; set; }
        public bool IsCheckBox { get; set; }
    }
}
