/*
 * A channel interface with type, IO type, number and length.
 */
namespace Cyravex.Aml.Apc.Common.Interface;

public interface IChannel : IInterfaceBase
{
    string? Type { get; set; }
    string? IoType { get; set; }
    int Number { get; set; }
    int Length { get; set; }
}
