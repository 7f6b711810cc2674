/*
 * Holds text resource keys for the Sinumerik UI, grouped by screen area.
 */
namespace Cyravex.Talnedor.Product.Sinumerik.Core;

public class UiConstants
{
    public struct SelectedArticles
    {
        public const string AccessoryCountText = "Sinumerik.SelectedArticles.AccessoryCount";
    }
}
