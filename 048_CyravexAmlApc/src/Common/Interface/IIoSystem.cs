/*
 * A model node for an IO system, identified by its number.
 */
namespace Cyravex.Aml.Apc.Common.Interface;

public interface IIoSystem : IModelBase
{
    int Number { get; set; }
}
