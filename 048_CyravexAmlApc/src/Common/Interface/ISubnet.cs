/*
 * A model node for a subnet, described by its type text.
 */
namespace Cyravex.Aml.Apc.Common.Interface;

public interface ISubnet : IModelBase
{
    string? Type { get; set; }
}
