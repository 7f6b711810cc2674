/*
 * Shows one documentation article as a selectable row whose selection state mirrors whether its
 * Mlfb is in the update handler's documentation model. The state is read from the model once, at
 * construction. Each change then rewrites the model's item list and commits it through
 * TransactionCompleted, with the parent's BlockUpdates flag raised around the commit.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.Documentation.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels.Documentation;

internal class DocumentationItemViewModel : ArticleListItemViewModel
{
    private readonly IUpdateHandler      _updateHandler;
    private readonly IUpdatingViewModel _parent;
    private          bool                _isSelected;

    public DocumentationItemViewModel(ILocalizationService localizationService, ArticleListItem listItem, IUpdateHandler updateHandler, IUpdatingViewModel parent) : base(localizationService, listItem)
    {
        _updateHandler = updateHandler;
        _parent        = parent;
        // Reading the state into the field here, rather than in the getter, means later changes to
        // the model made elsewhere do not change IsSelected.
        _isSelected    = ReadSelectionStateFromModel();
    }

    public override bool IsSelected
    {
        get => _isSelected;
        set
        {
            // A redundant set returns before any model write or transaction, so setting the
            // current value again costs nothing.
            if(_isSelected == value)
            {
                return;
            }

            _isSelected = value;
            OnPropertyChanged(nameof(IsSelected));

            var model = _updateHandler.GetDocumentationModel();

            // Nur evtl. vorhandene betroffene MLFBs entfernen, um das Gesamtmodell nicht zu beeinflussen:
            model.Items.Remove(Mlfb);

            // Nur neue ID ergänzen, wenn sie ausgewählt wurde
            if(_isSelected)
            {
                model.Items.Add(Mlfb);
            }

            // BlockUpdates is true only while TransactionCompleted runs, and it is reset right
            // after.
            _parent.BlockUpdates = true;
            _updateHandler.TransactionCompleted(model);
            _parent.BlockUpdates = false;
        }
    }

    private bool ReadSelectionStateFromModel()
    {
        var model = _updateHandler.GetDocumentationModel();
        return model.Items.Contains(Mlfb);
    }
}
