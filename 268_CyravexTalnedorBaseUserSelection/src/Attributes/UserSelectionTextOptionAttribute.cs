using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using CompositionViewModel =
    Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels.CompositionViewModel;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;

/// <summary>
/// Attribute that builds a text option view model with the given display type for a composition
/// property.
/// </summary>
public class UserSelectionTextOptionAttribute : UserSelectionOptionAttribute
{
    /// <summary>
    /// The display type and translation sorting are fixed at construction, unlike the settable
    /// MaxLength and default value.
    /// </summary>
    /// <summary>An order-number combo box (the display type's default), as 277's accessory options name it.</summary>
    public UserSelectionTextOptionAttribute(string optionName)
        : this(optionName, OptionStringDisplayTypes.MlfbComboBox)
    {
    }

    public UserSelectionTextOptionAttribute(string optionName, OptionStringDisplayTypes displayType,
        bool sortByTranslations = false, bool isEditable = true, bool multiline = false)
        : base(optionName)
    {
        DisplayType = displayType;
        SortByTranslations = sortByTranslations;
        IsEditable = isEditable;
        Multiline = multiline;
    }

    /// <summary>False for a text the user reads but can't change (016's accessory and battery rows).</summary>
    public bool IsEditable { get; }

    public bool Multiline { get; }

    public OptionStringDisplayTypes DisplayType { get; }
    public int MaxLength { get; set; }

    public string? NullableDefaultValue { get; set; }

    /// <summary>
    /// Read-only; it is passed straight into the created view model.
    /// </summary>
    public bool SortByTranslations { get; }


    /// <summary>
    /// Builds a fresh view model per call; nothing here is cached or shared between calls.
    /// </summary>
    public override CompositionViewModel CreateOption(Core.IUserSelectionConfiguratorCore core,
        Model.UserSelectionConfiguratorComposition parent)
    {
        // A missing default becomes an empty string, so the view model never receives null.
        var defaultValue =
            NullableDefaultValue ?? ""; // default null is not allowed for binding when the type is not nullable
        var model =
            new TextOptionViewModel(core, parent, OptionName, DisplayType, defaultValue, SortByTranslations);

        // Zero or negative means no limit is applied, so the view model keeps its own default
        // length.
        if (MaxLength > 0) model.MaxLength = MaxLength;
        model.ShowResetAction = Resettable;
        model.IsEditable = IsEditable;
        model.Multiline = Multiline;

        return model;
    }
}
