using System;

namespace Shared.DCLink.Infrastructure.Adapter.Interfaces;

/// <summary>
/// A capacitor module of a DC link (implemented by the DC link plug-in's CapacitorModule).
/// </summary>
public interface ICapacitorModule
{
    string Id { get; }
    string Mlfb { get; }
    DateTime CreationTime { get; }
}
