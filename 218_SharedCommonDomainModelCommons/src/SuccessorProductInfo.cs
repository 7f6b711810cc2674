using Shared.Common.DomainModel.Commons.Enums;
namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// Represents Succeeding Product Info object
    /// </summary>
    /// <param name="SuccessorOrderNumber">The successor order number.</param>
    /// <param name="SuccessorShortOptions2BeAdded">The option which should be added to current order.</param>
    /// <param name="ShortOptions2BeRemoved">The option which should be removed from current order.</param>
    /// <param name="MigrationStrategy">The product migration strategy which should be used.</param>
    /// <param name="MigrationMessage">The migration message.</param>
    public record SuccessorProductInfo(string SuccessorOrderNumber, string SuccessorShortOptions2BeAdded, string ShortOptions2BeRemoved, ProductMigrationStrategy MigrationStrategy, string MigrationMessage)
    { }
}
