using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

namespace Shared.CE.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to a control electronics group (the group holding control units).
/// </summary>
public interface IReadOnlyControlElectronicsGroup : IReadOnlyIdentifiable
{
    string Name { get; }
}

/// <summary>
/// Read and write access to a control electronics group.
/// </summary>
public interface IControlElectronicsGroup : IReadOnlyControlElectronicsGroup
{
}
