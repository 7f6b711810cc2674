/*
 * Shared base for the Step7, Step7 Safety and WinCC group view models. It adds a read-only
 * IsUpToDate flag read straight from the composition model and a locally held ShowDescription
 * flag. IsUpToDate has no backing field, so the override of OnCompositionObjectChanged
 * re-announces it after every composition change.
 */
using System;
using Cyravex.ComponentModel;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Attributes;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ViewModels;
public abstract class SoftwareGroupViewModelBase : CompositionViewModel
{
    #region Construction
    protected SoftwareGroupViewModelBase(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel) : base(core, compositionModel)
    {

    }
    #endregion

    #region Properties

    public bool IsUpToDate
    {
        get
        {
            // Read fresh from the "UpToDate" property on each access; a null value converts to
            // false, and a string must parse as a boolean or Convert throws.
            return Convert.ToBoolean(CompositionModel.GetProperty("UpToDate"));
        }
    }

    private bool _showDescription = false;
    public bool ShowDescription
    {
        get
        {
            return _showDescription;
        }

        set
        {
            _showDescription = value;
            RaisePropertyChanged(nameof(ShowDescription));
        }
    }
    #endregion
    #region Methods
    protected override void OnCompositionObjectChanged(object sender, ObjectChangedEventArgs e)
    {
        // Base handling runs first, then IsUpToDate is re-raised unconditionally, whichever
        // property changed.
        base.OnCompositionObjectChanged(sender, e);
        RaisePropertyChanged(nameof(IsUpToDate));
    }
    #endregion

}
