/*
 * Wraps one PanelAccessoryModel as a leaf overview item labelled by its Mlfb. Count reads and
 * writes straight through to the wrapped model object, and the item shows a count but no commands.
 */
using System.Collections.ObjectModel;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.ViewModels
{
    internal class PanelAccessoryViewModel : OverviewItemViewModel
    {
        #region Fields

        private readonly PanelAccessoryModel _model;

        #endregion

        #region Constructors

        public PanelAccessoryViewModel(PanelAccessoryModel model, ILocalizationService localization) : base(model.Mlfb, localization)
        {
            _model = model;
        }

        #endregion

        #region Properties

        public override int Count
        {
            get => _model.Count;

            // An equal value returns early to avoid a redundant notification. A real change only
            // updates the model field and raises Count; the update handler is not told.
            set
            {
                if(_model.Count == value)
                {
                    return;
                }

                _model.Count = value;
                OnPropertyChanged(nameof(Count));
            }
        }

        /// <summary>
        /// Always empty, since an accessory item has no children.
        /// </summary>
        public override ObservableCollection<IOverviewItemViewModel> Children { get; } = new ObservableCollection<IOverviewItemViewModel>();

        public override bool ShowCommands => false;

        public override bool ShowCount => true;

        #endregion
    }
}
