using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Transaction;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;

/// <summary>
///     Updates articles and their graph path property values for incoming device.
/// </summary>
public class UpdateConfigurationWizardArticlesCommand : UpdateArticlesCommand
{
    #region Properties

    /// <summary>
    ///     Gets or sets the GraphPathValues in the form of "devices" with KeyValuePairs.
    ///     key is the devicePath like "modules/Device1" and the pair contains the device type qualifier and the corresponding values of the SET view.
    /// </summary>
    public IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> GraphPathValues { get; set; }

    /// <summary>
    ///     Gets or sets a value indicating whether the configuration wizard holds complete values or not.
    /// </summary>
    public bool IsIncomplete { get; set; }

    #endregion

    #region Methods

    /// <summary>
    ///     Further preconditions for executing the command.
    /// </summary>
    /// <param name="parameter">The execute parameter from the execute method. If not needed then no parameter should be passed.</param>
    /// <returns>
    ///     True if it is okay to execute, otherwise false.
    /// </returns>
    /// <exception cref="T:Commands.Exceptions.CommandException">
    ///     Parameter is incorrect.
    /// </exception>
    protected override bool CanExecuteInternal(object? parameter)
    {
        // Unlike the base checks, a missing GraphPathValues throws here in CanExecute instead of
        // returning false.
        if (GraphPathValues is null)
        {
            throw new CommandException("GraphPathValues not set as CommandParameter");
        }

        return base.CanExecuteInternal(parameter);
    }

    /// <summary>Should be overridden to perform actions such as resetting values after the articles were updated.</summary>
    protected override void OnArticlesUpdated()
    {
        // Runs after the base class has updated the articles, so the wizard settings apply to the
        // device's current article set.
        var selectionExtension = IdentifiableAssociationHelper.GetOrCreateSelectionExtension(SolutionGraph, Device);

        // for all property paths which are managed by the configuration wizard
        // remove all properties which were already set into the selection extension 
        // before including current settings
        IdentifiableAssociationHelper.GetGraphPathProperties(selectionExtension)
            .ToDictionary(pair => pair.Key)
            .ForEach(property => ((KeyValueContainer<string, object>)selectionExtension).RemoveProperty(property.Key));

        // set all managed properties to the selection extension
        IdentifiableAssociationHelper.SetGraphPathProperties(selectionExtension, GraphPathValues);

        // store if the current engineering description for this device is 
        // complete or incomplete
        Device.SetProperty("ConfigurationIncomplete", IsIncomplete, true);
    }

    #endregion
}
