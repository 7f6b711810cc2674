/*
 * Base for the IWLAN popup composition view models, adding a ClearCommand that empties a text
 * option and a ShowDescription flag. The command's availability follows the core's ModelChanged
 * event; the subscription made in the constructor is renewed by Refresh and removed by Reset.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel.Popups
{
    public class IwlanCompositionViewModel : CompositionViewModel
    {
        private readonly IUserSelectionConfiguratorCore _core;

        private bool _showDescription;

        public IwlanCompositionViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel)
            : base(core, compositionModel)
        {
            _core = core;
            _core.ModelChanged += OnModelChanged;

            CreateCommands();
            // Called once directly after ClearCommand exists, so the command's state is queried
            // right away instead of waiting for the first model change.
            OnModelChanged();
        }

        public DelegateCommand<TextOptionViewModel> ClearCommand { get; set; }

        public bool ShowDescription
        {
            get => _showDescription;
            // The change is raised on every set, even when the value is unchanged.
            set
            {
                _showDescription = value;
                RaisePropertyChanged(nameof(ShowDescription));
            }
        }

        private void CreateCommands()
        {
            ClearCommand = new DelegateCommand<TextOptionViewModel>(OnClearCommandExecute, OnClearCommandCanExecute);
        }

        private bool OnClearCommandCanExecute(TextOptionViewModel arg)
        {
            // Clearing is allowed only for a non-null option that currently has a value.
            return arg != null && arg.HasValue;
        }

        private void OnClearCommandExecute(TextOptionViewModel obj)
        {
            obj.ClearValue();
        }

        private void OnModelChanged()
        {
            ClearCommand.RaiseCanExecuteChanged();
        }

        public override void Refresh()
        {
            base.Refresh();
            // Remove-then-add leaves exactly one subscription no matter how often Refresh runs.
            _core.ModelChanged -= OnModelChanged;
            _core.ModelChanged += OnModelChanged;
            ClearCommand.RaiseCanExecuteChanged();
        }

        public override void Reset()
        {
            base.Reset();

            _core.ModelChanged -= OnModelChanged;
        }
    }
}
