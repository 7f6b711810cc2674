/*
 * Abstract base for the option attributes. Each subclass shown keeps the OptionName and overrides
 * CreateOption to build its own CompositionViewModel for a given core and parent composition.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using System;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;

[AttributeUsage(AttributeTargets.Property)]
public abstract class UserSelectionOptionAttribute : Attribute
{
    protected UserSelectionOptionAttribute(string optionName)
    {
        OptionName = optionName;
    }

    public string OptionName { get; set; }

    public bool Resettable { get; set; }

    /// <summary>
    /// Subclasses decide the view model type; the core and parent are passed straight through to
    /// it.
    /// </summary>
    public abstract CompositionViewModel CreateOption(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition parent);
}
