/*
 * Record pairing an accessory Mlfb with a Count, which the view models read and write.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Model
{
    internal class PanelAccessoryModel
    {
        #region Properties

        public int Count { get; set; }

        public string Mlfb { get; set; }

        #endregion
    }
}
