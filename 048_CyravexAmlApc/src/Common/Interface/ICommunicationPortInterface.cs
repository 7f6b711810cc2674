namespace Cyravex.Aml.Apc.Common.Interface;

/// <summary>
/// The interface of a communication port that links it to its partner port.
/// </summary>
public interface ICommunicationPortInterface
{
    string? ID { get; set; }

    string? Name { get; set; }
}
