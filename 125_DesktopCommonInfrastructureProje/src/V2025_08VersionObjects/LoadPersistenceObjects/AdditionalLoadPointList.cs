/*
 * Names a list of AdditionalLoadPoint as its own serializable type; the capacity constructor only
 * presizes storage and adds no items.
 */
using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace

namespace Desktop.Common.Infrastructure.ProjectMigration.V2025_08VersionObjects.LoadPersistenceObjects;

[Serializable]
public class AdditionalLoadPointList : List<AdditionalLoadPoint>
{
    public AdditionalLoadPointList(Int32 capacity) : base(capacity)
    {
    }

    public AdditionalLoadPointList()
        : base()
    {
    }
}
