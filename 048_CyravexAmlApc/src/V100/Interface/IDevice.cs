/*
 * A device model node with a comment and a type identifier.
 */
using Cyravex.Aml.Apc.Common.Interface;

namespace Cyravex.Aml.Apc.V100.Interface;

public interface IDevice : IModelBase
{
    string? Comment { get; set; }
    string? TypeIdentifier { get; set; }
}
