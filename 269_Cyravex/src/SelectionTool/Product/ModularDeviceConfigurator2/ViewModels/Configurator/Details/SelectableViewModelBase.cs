namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Configurator.Details
{
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;

    /// <summary>
    /// This class is used to create a view model for a selectable item in the configurator context
    /// </summary>
    public class SelectableViewModelBase : MdcBaseViewModel
    {
        private bool _isSelected;
        /// <summary>
        /// Cleared to null by Dispose, so derived code must not use it after disposal.
        /// </summary>
        protected ConfiguratorCore Core;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectableViewModelBase"/> class.
        /// </summary>
        /// <param name="core">The configurator core.</param>
        public SelectableViewModelBase(ConfiguratorCore core)
        {
            Core = core;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Always raises the change notification, even when the value stays the same.
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <inheritdoc />
        public override void Dispose()
        {
            base.Dispose();
            Core = null;
        }

        /// <summary>
        /// Gets the model article.
        /// </summary>
        public virtual Article GetArticle()
        {
            // The base has no model article. Derived view models return theirs, as the rack view
            // model returns its rack.
            return null;
        }
    }
}
