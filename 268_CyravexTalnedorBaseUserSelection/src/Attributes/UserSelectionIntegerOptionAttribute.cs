/*
 * Marks a property as an integer option and builds a NumberOptionViewModel that shows it in the
 * stored NumberOptionDisplayTypes style.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;

public class UserSelectionIntegerOptionAttribute : UserSelectionOptionAttribute
{
    public UserSelectionIntegerOptionAttribute(string optionName, NumberOptionDisplayTypes displayType)
        : base(optionName)
    {
        DisplayType = displayType;
    }

    /// <summary>
    /// Without a display type the option shows as Short, the default of the double option attribute.
    /// </summary>
    public UserSelectionIntegerOptionAttribute(string optionName)
        : this(optionName, NumberOptionDisplayTypes.Short)
    {
    }

    /// <summary>
    /// Unlike the double attribute's DisplayType, this property has a setter, so a named argument
    /// where the attribute is applied can override the display type. CreateOption reads whatever
    /// value it holds at that moment.
    /// </summary>
    public NumberOptionDisplayTypes DisplayType { get; set; }

    public override CompositionViewModel CreateOption(IUserSelectionConfiguratorCore core,
        UserSelectionConfiguratorComposition parent)
    {
        return new NumberOptionViewModel(core, parent, OptionName, DisplayType);
    }
}
