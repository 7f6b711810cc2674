/*
 * Immutable record pairing a consumer's name with its order number.
 */
namespace Shared.Common.DomainModel.Commons.PowerSupply24V;

public record Simple24VConsumer(string Name, string OrderNumber);
