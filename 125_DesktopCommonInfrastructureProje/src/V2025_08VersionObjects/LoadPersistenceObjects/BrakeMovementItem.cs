/*
 * Pairs a BrakeMovementType with an optional movement key; the parameterless constructor leaves
 * Type at its enum default and MovementKey null.
 */
using System;

// ReSharper disable once CheckNamespace

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

[Serializable]
public class BrakeMovementItem
{
    public BrakeMovementType Type { get; set; }

    public Guid? MovementKey { get; set; }
    
    public BrakeMovementItem(BrakeMovementType type, Guid? movementKey = null)
    {
        Type = type;
        MovementKey = movementKey;
    }

    public BrakeMovementItem()
    {
        // Required for serialization
    }
}
