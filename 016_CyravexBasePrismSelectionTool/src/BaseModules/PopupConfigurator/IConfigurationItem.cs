/*
 * Declares the modes a popup configurator assistant can open in, and the tree-shaped configuration
 * items it shows, each with a name id and child items.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator
{
    using System.Collections.Generic;

    public enum AssistantMode
    {
        Default,
        Alternative,
        // Modes in which the power-supply assistant (269) is opened.
        Psu,
        PsuSelectionWizard,
        CreateMode,
        InsertNew,
        NetworkConfigurator,
        UpdateSelected
    }

    public interface IConfigurationItem
    {
        string NameId { get; }
        IEnumerable<IConfigurationItem> Children { get; }
    }
}
