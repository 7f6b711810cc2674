// A value of a list option in the configuration wizard (missing from the tree; written from OptionViewModel, which lists
// them beside ArticleValueViewModel): selecting it selects the value in the product definition graph.
using Cyravex.Business.Model;
using Cyravex.Talnedor.Product.ConfigurationWizard.Core;

namespace Cyravex.Talnedor.Product.ConfigurationWizard.ViewModels
{
    /// <summary>
    /// Wraps one value of a list option; a null OptionListValue stands for the empty entry, which
    /// has no name or text.
    /// </summary>
    public class ListValueViewModel : ValueViewModel
    {
        private ConfigurationWizardModel _configurationWizardModel;

        public ListValueViewModel(ConfigurationWizardModel configurationWizardModel, IBusinessObject optionListValue, IBusinessObject option)
            : base(configurationWizardModel, optionListValue, option)
        {
            _configurationWizardModel = configurationWizardModel;
            Option = option;
            OptionListValue = optionListValue;
        }

        public IBusinessObject Option { get; private set; }

        public IBusinessObject OptionListValue { get; private set; }

        /// <summary>
        /// A null value is always active and visible, so the empty entry can never be greyed out or
        /// hidden.
        /// </summary>
        public override bool IsValueActiv => OptionListValue == null || ConfigurationWizardHelper.GetActivStatus(OptionListValue);

        public override bool IsValueVisible => OptionListValue == null || ConfigurationWizardHelper.GetVisibleStatus(OptionListValue);

        public override string OptionInternalName => OptionListValue?.Name;

        public override string OptionValue => OptionListValue?.Name;

        /// <summary>
        /// The text is null when the value or the model is missing, which includes the state after
        /// Dispose.
        /// </summary>
        public override string OptionText => OptionListValue == null || _configurationWizardModel == null
            ? null
            : _configurationWizardModel.ConfigurationWizardService.GetLocaleText(OptionListValue, Cyravex.Base.Services.TextTypes.Text);

        public override object GetValue() => OptionListValue;

        public override void ChangedValueCountWithoutEvents(int newCount)
        {
            // This only assigns the inherited field; no change notification is raised here.
            _valueCount = newCount;
        }

        /// <summary>Selects or unselects the value (the empty entry clears the option); outside the assistant the resulting articles are created.</summary>
        protected override void ChangedOptionListValueState()
        {
            // Without an option nothing is edited and no event is raised.
            if (Option == null)
            {
                return;
            }

            // The graph is edited before the mode is checked, so the edit happens in assistant and
            // normal mode alike; the returned articles are used only outside the assistant.
            var articles = _configurationWizardModel.ConfigurationWizardService.EditOption(_configurationWizardModel.ProductDefinitionGraph, Option, OptionListValue, IsSelected, 0);
            // In assistant mode only the option-changed notice is raised and no articles are
            // created.
            if (_configurationWizardModel.IsAssistent)
            {
                ConfigurationWizardHelper.RaiseOptionChanged(Option);
                return;
            }

            // This check comes after EditOption, so with no graph or no selected object the option
            // is edited but no articles are created.
            if (_configurationWizardModel.ProductDefinitionGraph == null || _configurationWizardModel.SelectedBusinessObject == null)
            {
                return;
            }

            // The flag is set before CreateArticle, so it is already true while article creation
            // changes the graph.
            _configurationWizardModel.GraphChangedByOption = true;
            _configurationWizardModel.ConfigurationWizardService.CreateArticle(_configurationWizardModel.ProductDefinitionGraph, articles, _configurationWizardModel.SelectedBusinessObject);
        }

        /// <summary>
        /// After Dispose the value counts as the empty entry: the getters give null names and text,
        /// and active and visible give true.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            Option = null;
            OptionListValue = null;
            _configurationWizardModel = null;
        }
    }
}
