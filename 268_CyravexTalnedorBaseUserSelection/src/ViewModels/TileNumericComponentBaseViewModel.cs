/*
 * Extends the numeric list element base with an abstract settable text option and an abstract
 * read-only text, both supplied by subclasses.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

public abstract class TileNumericComponentBaseViewModel : TileNumericListElementBaseViewModel
{
    public abstract TextOptionViewModel ComponentOption { get; set; }
    public abstract string ComponentText { get; }
        
    /// <summary>
    /// Adds no setup of its own; the three arguments go unchanged to the base constructor.
    /// </summary>
    public TileNumericComponentBaseViewModel(
        IUserSelectionConfiguratorCore core,
        UserSelectionConfiguratorListElement listElementModel,
        ServiceWrapperBase serviceWrapper)
        : base(core, listElementModel, serviceWrapper)
    {
            
    }
}
