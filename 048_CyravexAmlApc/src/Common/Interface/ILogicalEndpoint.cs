/*
 * A logical endpoint carrying only a settable identifier and name.
 */
namespace Cyravex.Aml.Apc.Common.Interface;

public interface ILogicalEndpoint
{
    string? ID { get; set; }
    string? Name { get; set; }
}
