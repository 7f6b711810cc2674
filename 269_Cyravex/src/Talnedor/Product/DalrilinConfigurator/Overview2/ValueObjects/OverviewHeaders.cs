/*
 * Header keys for the overview, one for main modules and one for accessories.
 */
namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Overview2.ValueObjects;
public static class OverviewHeaders
{
    public const string MainModule = "Dalrilin_ArticleType_MainModule";
    public const string Accessory = "Dalrilin_ArticleType_Accessory";
}
