/*
 * Contracts for a 24 V consumer's identity and consumption, and for holders exposing Smx24V lists.
 */
namespace Shared.CE.DomainModel.ControlElectronics24V
{
  public interface ISub24VConsumerHolder
  {
    IReadOnlyList<Smx24V> Smes { get; }
  }
  public interface IConsumer24V
  {
    string Id { get; }
    string Name { get; }
    double OwnConsumption { get; }
  }
}
