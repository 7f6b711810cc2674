using System;
using System.Collections.Generic;
using System.Data;

namespace Cyravex.Base.AppComponents;

/// <summary>
/// Compare view backed by a DataTable; Refresh adds and removes items, or resets everything.
/// </summary>
public interface ITechnicalCompareArea : IDisposable
{
    DataTable CompareItems { get; set; }

    void Refresh(List<string> addCompareItems, List<string> removeCompareItems, bool resetAll = false, bool ignoreProductGroups = false);
}

/// <summary>
/// The values are powers of two, so they can be combined as flags.
/// </summary>
public enum TechnicalCompareOptions
{
    /// <summary>
    /// 1 and 2 can be combined bitwise.
    /// </summary>
    EnableGroupSelector = 1,
    FreezeFirstDataColumn = 2,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    ConfigurationWizard,
    HighlightOnlyDifferences,
    ProductGroupSelector,
    TargetIsMlfb,

    // Members that the product configurators (269) pass; compared by equality like the others.
    NotEditable,
    Scopes,
    DataCompletion
}
