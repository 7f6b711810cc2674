/*
 * One JSON panel entry; Mlfb starts as an empty string, not null.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data
{
    public class Panel
    {
        public string Mlfb { get; set; } = string.Empty;
    }
}
