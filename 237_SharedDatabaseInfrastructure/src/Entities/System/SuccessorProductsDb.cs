namespace Shared.Database.Infrastructure.Entities.System;

/// <summary>
/// One rule that maps an order number and its options to a successor product and how to migrate to
/// it.
/// </summary>
public class SuccessorProductsDb : IAutoGenerateId
{
    public int Id { get; set; }

    /// <summary>
    /// Complete order number of the successor to check for
    /// </summary>
    public string? OrderNumber { get; set; }

    /// <summary>
    /// Short options to consider for the successor to check for
    /// </summary>
    public string? ShortOptions { get; set; }

    /// <summary>
    /// Short options that if they exist in the order number to exclude the respective successor to be cosidered
    /// </summary>
    public string? ShortOptionsExcl { get; set; }

    /// <summary>
    /// Short option(s) that should be removed from the short options list as part of the successor migration
    /// </summary>
    public string? ShortOptions2BeRemoved { get; set; }

    /// <summary>
    /// Successor order number that should be applied should the incomping product be successor one
    /// </summary>
    public string? SuccessorOrderNumber { get; set; }

    /// <summary>
    /// Short option(s) that should be added to the incomping product to be consider to a successor one
    /// </summary>
    public string? SuccessorShortOptions2BeAdded { get; set; }

    /// <summary>
    /// Migration strategy to be applied to the incoming product if it is a successor one
    /// </summary>
    public ProductMigrationStrategyDb MigrationStrategy { get; set; }

    /// <summary>
    /// Migration message to be displayed to the user once successor product is available that might be suitable for
    /// the incomimg product
    /// </summary>
    public string? MigrationMessage { get; set; }
}
