/*
 * Wraps one business configuration option for the header's option list and pushes selection
 * changes to the order list model.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Header
{
    using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Model.Interface;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Windows.Prism;

    public class ConfigurationOption : ViewModelBase
    {
        private readonly OrderListModernModel _model;
        private bool _isSelected;

        public ConfigurationOption(OrderListModernModel model, bool initSelectionState)
        {
            _model = model;
            _isSelected = initSelectionState;
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Equal values return early, so the model hears only about real changes and no
                // redundant notification is raised.
                if (value == _isSelected)
                {
                    return;
                }

                _isSelected = value;
                // The model is updated before the view is notified.
                _model.ChangeConfigurationOptionSelection(RelatedConfigurationOption, value);
                this.OnPropertyChanged(nameof(IsSelected));
            }
        }

        public string Name => RelatedConfigurationOption.Name;

        /// <summary>
        /// Must be set before Name is read; HeaderViewModel sets it in an object initializer.
        /// </summary>
        public Cyravex.Business.SelectionTool.Model.ConfigurationOption RelatedConfigurationOption { get; set; }
    }
}
