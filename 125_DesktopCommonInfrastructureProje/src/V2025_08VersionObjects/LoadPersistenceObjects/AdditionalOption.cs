/*
 * Pairs a string Id with a checked flag; both are plain settable properties.
 */
using System;

// ReSharper disable once CheckNamespace

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

[Serializable]
public class AdditionalOption
{
    public String Id { get; set; }

    public Boolean Checked { get; set; }
}
