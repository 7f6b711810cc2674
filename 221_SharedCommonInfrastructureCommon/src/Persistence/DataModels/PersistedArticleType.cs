namespace Shared.Common.Infrastructure.Commons.Persistence.DataModels;

/// <summary>
/// Values are persisted; do not renumber existing members.
/// </summary>
public enum PersistedArticleType
{
    UNKNOWN,

    /// <remarks>
    /// The int value 1 is to keep backwards compatibility, because the value isPrimaryArticle =true was stored as bool and therefore parsed as 1
    /// </remarks>
    PrimaryProduct = 1,

    /// <summary>
    /// Implicitly 2, following PrimaryProduct = 1.
    /// </summary>
    AdditionalProduct,

    // The names 180's motor and alien motor give the primary article they store (an ERP or a bought-in motor).
    Motor = PrimaryProduct,
    ERP = PrimaryProduct,
    BuyExtern = PrimaryProduct
}
