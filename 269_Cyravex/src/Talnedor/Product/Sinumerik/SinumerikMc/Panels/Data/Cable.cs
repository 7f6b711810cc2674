/*
 * Holds a single Mlfb string as a plain settable data record.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data
{
    internal class Cable
    {
        #region Properties

        public string Mlfb { get; set; }

        #endregion
    }
}
