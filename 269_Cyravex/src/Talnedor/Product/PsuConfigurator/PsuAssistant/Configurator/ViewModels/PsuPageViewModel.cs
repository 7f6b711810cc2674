using System.ComponentModel;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels
{
    /// <summary>
    /// Base Pagviewmodel with extended properties
    /// </summary>
    internal class PsuPageViewModel : PageViewModel
    {
        /// <summary>
        /// Constructs the page view model.
        /// </summary>
        /// <param name="core">The config core.</param>
        /// <param name="compositionModel">The model this tab page represents.</param>
        /// <param name="textIdPrefix">The text id prefix. Usually the configurator plugin class name.</param>
        /// <param name="iconPath">The icon path of the tab.</param>
        public PsuPageViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel, string textIdPrefix, string iconPath) : base(core, compositionModel, textIdPrefix, iconPath)
        {
        }

        /// <summary>
        /// A missing composition model counts as no error.
        /// </summary>
        public override bool HasErrors => CompositionModel?.HasError ?? false;

        /// <summary>
        /// HasErrors is computed from the composition model, so bindings would not pick up a change
        /// in it without this extra notification after the base handling.
        /// </summary>
        protected override void OnOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnOptionChanged(sender, e);
            OnPropertyChanged(nameof(HasErrors));
        }

        /// <summary>
        /// Same reason as for option changes: the base refresh alone does not notify HasErrors.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            OnPropertyChanged(nameof(HasErrors));
        }
    }
}
