/*
 * Decides whether the non-module cable group is shown: only when no foreign IO-Link master is
 * selected and there is at least one cable-related article to choose. Triggers names the
 * connection type, non-module connection and reader communication type options that start this
 * action. HasCableSelection checks the preassembled-cable context mapping first, then the articles
 * the service wrapper lists for the reader from GetReaderMlfb and the non-module connection type.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;

/// <summary>
/// Defines the visibility of the connection cables for non-module connections group.
/// </summary>
internal abstract class NonModuleConnectionCablesVisibilityBase : IdentTriggeredActionBase
{
    #region Protected methods

    /// <summary>
    /// Gets the article number of the selected ident.
    /// </summary>
    /// <param name="model">The current configurator model.</param>
    /// <returns>The reader MLFB.</returns>
    protected abstract string? GetReaderMlfb(IGraph model);

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="NonModuleConnectionCablesVisibilityBase"/> class.
    /// </summary>
    protected NonModuleConnectionCablesVisibilityBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
        : base(serviceWrapper, modelInitializer)
    {
    }

    #endregion

    #region Overrides

    /// <inheritdoc />
    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return CommonStructureNames.CommunicationPage.ConnectionType;
            yield return CommonStructureNames.CommunicationPage.NonModuleConnection;
            yield return CommonStructureNames.CommunicationPage.ReaderCommunicationType;
        }
    }

    /// <inheritdoc />
    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject>? changedOptions)
    {
        var cableGroup = model.GetNonModuleCableGroup();

        var isForeignMaster = Helper.CommonStructureHelper.IsForeignIoLinkSelected(model);

        // The && short-circuits, so HasCableSelection is not evaluated when a foreign IO-Link
        // master is selected.
        cableGroup.Visible = !isForeignMaster && HasCableSelection(model);
    }

    private bool HasCableSelection(IGraph model)
    {
        // Context-mapped preassembled cables are enough on their own to show the group, even when
        // no reader or connection type is known yet.
        if (GetMlfbsFromContext(model, Data.Contexts.NonModuleConnectionCablePreassembledCable).Any())
        {
            return true;
        }

        var readerMlfb = GetReaderMlfb(model);
        var connectionType = CommonStructureHelper.GetNonModuleConnectionTypeWithFallback(model);

        if (readerMlfb is null || connectionType is null)
        {
            return false;
        }

        // Any article for the reader and connection type counts, whether it is a cable, plug or
        // accessory.
        return ServiceWrapper.GetNonModuleArticles(readerMlfb, connectionType).Any();
    }

    #endregion
}
