/*
 * Holds the descriptive settings of one option group as an immutable record. Each value is set
 * once through an init accessor, usually in an object initializer, and is stored in a readonly
 * field. The compiler rejects any initializer that omits Group, Category, CategoryDescription,
 * HyperLinks or Footer. Optional flags left unset are false, and optional strings left unset are
 * null.
 */
using System;
using System.Collections.Generic;
using Cyravex.PropertyGrid;

namespace Cyravex.SelectionTool.Platform.Data.XmlService.Parameter;

public sealed record OptionParameter
{
    #region Fields

    private readonly string group;
    private readonly string category;
    private readonly string categoryDescription;
    private readonly bool enabled;
    /// <summary>
    /// Record equality compares this field with the default equality comparer. When it holds a
    /// List, two instances whose separate lists contain equal tuples therefore compare unequal.
    /// </summary>
    private readonly IList<Tuple<string, string>> hyperLinks;
    private readonly bool expand;
    private readonly string additionalHeader1;
    private readonly string additionalHeader2;
    private readonly bool ignoreSettingsName;
    private readonly string footer;
    /// <summary>
    /// This starts as a new empty list, so ChildItems is not null unless an initializer assigns
    /// null. The list itself stays mutable, so items can still be added after construction even
    /// though the property is init-only.
    /// </summary>
    private readonly IList<PropertyGridItem> childItems = new List<PropertyGridItem>();
    private readonly string repetitionCountProperty;
    private readonly bool isResettable;

    #endregion


    #region Properties

    public required string Group
    {
        get => this.group;
        init => this.group = value;
    }

    public required string Category
    {
        get => this.category;
        init => this.category = value;
    }

    public required string CategoryDescription
    {
        get => this.categoryDescription;
        init => this.categoryDescription = value;
    }

    public bool Enabled
    {
        get => this.enabled;
        init => this.enabled = value;
    }

    public required IList<Tuple<string, string>> HyperLinks
    {
        get => this.hyperLinks;
        init => this.hyperLinks = value;
    }

    public bool Expand
    {
        get => this.expand;
        init => this.expand = value;
    }

    public string AdditionalHeader1
    {
        get => this.additionalHeader1;
        init => this.additionalHeader1 = value;
    }

    public string AdditionalHeader2
    {
        get => this.additionalHeader2;
        init => this.additionalHeader2 = value;
    }

    public bool IgnoreSettingsName
    {
        get => this.ignoreSettingsName;
        init => this.ignoreSettingsName = value;
    }

    public required string Footer
    {
        get => this.footer;
        init => this.footer = value;
    }

    public IList<PropertyGridItem> ChildItems
    {
        get => this.childItems;
        init => this.childItems = value;
    }

    public string RepetitionCountProperty
    {
        get => this.repetitionCountProperty;
        init => this.repetitionCountProperty = value;
    }

    public bool IsResettable
    {
        get => this.isResettable;
        init => this.isResettable = value;
    }

    #endregion
}
