/*
 * Wraps one option business object of the product configuration for the wizard view. The
 * constructor loads the option's current value, or its "DefaultValue" property when none is set.
 * For list, article and graphic options it also builds one child value view model per list value
 * from the wizard service. Most properties read through the service or helper on each access, so
 * nothing is cached. Assigning OptionValue writes the value into the product definition graph,
 * then either raises the option-changed event in assistant mode or builds the article from the
 * graph. Two commands open the description and technical-compare panels with this instance as
 * their information.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Services;
using Cyravex.Business.Model;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Product.ConfigurationWizard.Core;
using Cyravex.Talnedor.Product.ConfigurationWizard.ViewModels.AdditionalInformations;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.ConfigurationWizard.ViewModels
{
    public class OptionViewModel : ViewModelBase
    {
        ConfigurationWizardModel _configurationWizardModel;
        object _oldOptionValue;
        IBusinessObject _option;
        IEnumerable<ValueViewModel> _optionListValues;
        object _optionValue;
        ValueViewModel _selectedValue;

        #region Konstruktoren

        public OptionViewModel(ConfigurationWizardModel configurationWizardModel, IBusinessObject optionObject)
        {
            _configurationWizardModel = configurationWizardModel;
            _option = optionObject;
            //DefaultWert holen und zuweisen    
            var tmpValue = ConfigurationWizardHelper.GetOptionValue(_option);
            // An empty current value falls back to the option's "DefaultValue" property; in both
            // branches the old and the current value start out equal.
            if (string.IsNullOrEmpty(tmpValue))
            {
                _oldOptionValue = _option["DefaultValue"];
                _optionValue = _oldOptionValue;
            }
            else
            {
                _oldOptionValue = tmpValue;
                _optionValue = _oldOptionValue;
            }

            ManageMultiOption();

            CreateCommands();

            // The fields above are set directly, not through OptionValue, so constructing the view
            // model never calls EditOption; only later assignments reach the service.
            RaisePropertyChanged("OptionValue");
        }

        #endregion

        #region Properties

        public string GraphicContent
        {
            get
            {
                // Null is returned when the model, its graph or the service is missing, and also
                // when the service finds no graphic for this option.
                if (_configurationWizardModel?.ProductDefinitionGraph == null ||
                    _configurationWizardModel.ConfigurationWizardService == null)
                {
                    return null;
                }

                var graphic =
                    _configurationWizardModel.ConfigurationWizardService.GetGraphic(
                        _configurationWizardModel.ProductDefinitionGraph, _option);
                if (graphic != null)
                {
                    return ConfigurationWizardHelper.PropertyStringValue(graphic, "GraphicContent");
                }

                return null;
            }
        }

        public bool IsOptionActiv => ConfigurationWizardHelper.GetActivStatus(_option);

        public bool IsOptionVisible => ConfigurationWizardHelper.GetVisibleStatus(_option);

        protected internal IBusinessObject Option => _option;

        public string OptionDescription =>
            _configurationWizardModel.ConfigurationWizardService.GetLocaleText(_option, TextTypes.Description);

        public string OptionIconType
        {
            get
            {
                // Only icon-selection options have an icon type; every other option reports the
                // literal "None".
                if (!_configurationWizardModel.ConfigurationWizardService.IsOptionType(_option, OptionTypes.IconSelection))
                {
                    return "None";
                }

                return ConfigurationWizardHelper.GetIconType(_option);
            }
        }

        public IEnumerable<ValueViewModel> OptionListValues
        {
            get => _optionListValues;
            set
            {
                _optionListValues = value;
                RaisePropertyChanged("OptionListValues");
            }
        }

        public double OptionMaxNumericValue
        {
            get
            {
                // Minimum, maximum and step size are read only for Number options; for other types
                // all three are 0.
                if (_configurationWizardModel.ConfigurationWizardService.IsOptionType(_option, OptionTypes.Number))
                {
                    return ConfigurationWizardHelper.PropertyDoubleValue(_option, "MaxValue");
                }

                return 0;
            }
        }

        public double OptionMinNumericValue
        {
            get
            {
                if (_configurationWizardModel.ConfigurationWizardService.IsOptionType(_option, OptionTypes.Number))
                {
                    return ConfigurationWizardHelper.PropertyDoubleValue(_option, "MinValue");
                }

                return 0;
            }
        }

        public string OptionSelectionMode
        {
            get
            {
                // A selection mode exists only for List and Article options; ManageMultiOption
                // compares it against "SingleCount".
                if (_configurationWizardModel.ConfigurationWizardService.IsOptionType(_option, OptionTypes.List) ||
                    _configurationWizardModel.ConfigurationWizardService.IsOptionType(_option, OptionTypes.Article))
                {
                    return ConfigurationWizardHelper.GetSelectionMode(_option);
                }

                return null;
            }
        }

        public double OptionStepSizeValue
        {
            get
            {
                if (_configurationWizardModel.ConfigurationWizardService.IsOptionType(_option, OptionTypes.Number))
                {
                    return ConfigurationWizardHelper.PropertyDoubleValue(_option, "StepSize");
                }

                return 0;
            }
        }

        public string OptionText => _configurationWizardModel.ConfigurationWizardService.GetLocaleText(_option, TextTypes.Name);

        public string OptionType => _configurationWizardModel.ConfigurationWizardService.GetOptionType(_option);

        public object OptionValue
        {
            get => _optionValue;
            set
            {
                // There is no equality check, so each assignment, even of the same value, runs
                // ChangedOptionListValueState and calls EditOption on the service before the
                // change notification is raised.
                _optionValue = value;
                ChangedOptionListValueState();
                RaisePropertyChanged("OptionValue");
            }
        }

        public ValueViewModel SelectedValue
        {
            get => _selectedValue;
            set
            {
                _selectedValue = value;
                // Selecting sets the entry's IsSelected, which runs that entry's own change hook
                // when its flag was false; assigning null changes no entry's flag.
                if (_selectedValue != null)
                {
                    _selectedValue.IsSelected = true;
                }

                RaisePropertyChanged("SelectedValue");
            }
        }

        public DelegateCommand ShowDescriptionCommand { get; private set; }

        public DelegateCommand ShowNewTechnicalCompareCommand { get; set; }

        public bool ShowTechnicalCompare =>
            ConfigurationWizardHelper.PropertyBoolValue(Option, "ShowTechnicalCompare");

        public DelegateCommand ShowTechnicalCompareCommand { get; private set; }

        public string State => ConfigurationWizardHelper.GetStatus(_option);

        public string StateText
        {
            get
            {
                var required = ConfigurationWizardHelper.PropertyBoolValue(Option, "Required");
                var value = ConfigurationWizardHelper.PropertyStringValue(Option, "Value");
                var localisedString = "";
                // The branches pick the text key from "Required" and "Value": for example,
                // Required true with Value "" gives the Required_WithoutValue text, Required true
                // with Value "5" the Required_WithValue text, and Required false the NotRequired
                // text.
                if (required && string.IsNullOrEmpty(value))
                {
                    localisedString = _configurationWizardModel.ConfigurationWizardService.GetLocaleText(
                        "ConfigurationWizard_Option_Required_WithoutValue", TextTypes.Text);
                }
                else if (required && !string.IsNullOrEmpty(value))
                {
                    localisedString = _configurationWizardModel.ConfigurationWizardService.GetLocaleText(
                        "ConfigurationWizard_Option_Required_WithValue", TextTypes.Text);
                }
                else if (!required)
                {
                    localisedString = _configurationWizardModel.ConfigurationWizardService.GetLocaleText(
                        "ConfigurationWizard_Option_NotRequired", TextTypes.Text);
                }

                return localisedString;
            }
        }

        #endregion

        #region Methoden

        void ChangedOptionListValueState()
        {
            if (_option == null)
            {
                return;
            }

            // EditOption writes the new value into the product definition graph and returns the
            // article change that CreateArticle consumes below.
            var articleChange = _configurationWizardModel.ConfigurationWizardService.EditOption(
                _configurationWizardModel.ProductDefinitionGraph, _option, null, OptionValue, 0);

            // In assistant mode the change is only announced through RaiseOptionChanged, and no
            // article is created.
            if (_configurationWizardModel != null && _configurationWizardModel.IsAssistent)
            {
                ConfigurationWizardHelper.RaiseOptionChanged(_option);
                return;
            }

            if (_configurationWizardModel?.ProductDefinitionGraph == null ||
                _configurationWizardModel.SelectedBusinessObject == null)
            {
                return;
            }

            // The flag is set before CreateArticle, so it is already true while the article is
            // being built from the changed graph.
            _configurationWizardModel.GraphChangedByOption = true;
            _configurationWizardModel.ConfigurationWizardService.CreateArticle(
                _configurationWizardModel.ProductDefinitionGraph, articleChange,
                _configurationWizardModel.SelectedBusinessObject);
        }

        void CreateCommands()
        {
            // The compare command is enabled only for "Article" options whose
            // "ShowTechnicalCompare" property is true, matching the check
            // TechnicalCompareWrapperViewModel makes on the instance it receives.
            ShowTechnicalCompareCommand = new DelegateCommand(OnShowNewTechnicalCompareCommandExecute,
                OnShowNewTechnicalCompareCommandCanExecute);
            ShowDescriptionCommand = new DelegateCommand(OnShowDescriptionCommandExecute,
                OnShowDescriptionCommandCanExecute);
        }

        void CreateEmptyElement(List<ValueViewModel> optionListValues, bool isListOption, bool isArticleOption)
        {
            if (optionListValues == null)
            {
                return;
            }

            // An empty entry is added only when the option's "AllowEmptyItem" property is true; it
            // is built with a null list value, and graphic options never get one.
            if (!ConfigurationWizardHelper.PropertyBoolValue(_option, "AllowEmptyItem"))
            {
                return;
            }

            if (isListOption)
            {
                optionListValues.Add(new ListValueViewModel(_configurationWizardModel, null, _option));
            }

            if (isArticleOption)
            {
                optionListValues.Add(new ArticleValueViewModel(_configurationWizardModel, null, _option));
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            // The child entries were created by ManageMultiOption, so they are disposed here
            // before the list reference is dropped.
            if (_optionListValues != null)
            {
                foreach (var optionListValue in _optionListValues)
                {
                    optionListValue.Dispose();
                }

                _optionListValues = null;
            }

            _configurationWizardModel = null;
            _oldOptionValue = null;
            _option = null;
            _optionValue = null;
        }

        void ManageMultiOption()
        {
            var isListOption =
                _configurationWizardModel.ConfigurationWizardService.IsOptionType(_option, OptionTypes.List);
            var isArticleOption =
                _configurationWizardModel.ConfigurationWizardService.IsOptionType(_option, OptionTypes.Article);
            var isGraphicOption = _configurationWizardModel.ConfigurationWizardService.IsOptionType(_option,
                OptionTypes.Graphic);
            var defaultValue =
                _configurationWizardModel.ConfigurationWizardService.GetDefaultValue(
                    _configurationWizardModel.ProductDefinitionGraph, _option);

            // Options of any other type keep OptionListValues null, which Refresh later uses to
            // tell a plain value option from a list-based one.
            if (!isArticleOption && !isListOption && !isGraphicOption)
            {
                return;
            }

            var tmp = new List<ValueViewModel>();

            // Called before the AddRange calls, so an empty entry, if allowed, is first in the
            // list.
            CreateEmptyElement(tmp, isListOption, isArticleOption);

            if (isListOption)
            {
                tmp.AddRange(_configurationWizardModel.ConfigurationWizardService
                    .GetListValues(_configurationWizardModel.ProductDefinitionGraph, _option).Select(listOptionValue =>
                        new ListValueViewModel(_configurationWizardModel, listOptionValue, _option)));
            }

            if (isArticleOption)
            {
                tmp.AddRange(_configurationWizardModel.ConfigurationWizardService
                    .GetListValues(_configurationWizardModel.ProductDefinitionGraph, _option).Select(articleOptionValue =>
                        new ArticleValueViewModel(_configurationWizardModel,
                            articleOptionValue, _option)));
            }

            if (isGraphicOption)
            {
                tmp.AddRange(_configurationWizardModel.ConfigurationWizardService
                    .GetListValues(_configurationWizardModel.ProductDefinitionGraph, _option).Select(graphicArea =>
                        new GraphicAreaViewModel(_configurationWizardModel, graphicArea, _option)));
            }

            OptionListValues = tmp;

            // In "SingleCount" mode each entry is given the count of the first entry with a
            // non-zero count, without count events; for example, counts 0, 3, 0 give each entry 3.
            // When all counts are 0, nothing is changed.
            if ("SingleCount" == OptionSelectionMode && OptionListValues != null && OptionListValues.Any())
            {
                var maxCountValue = OptionListValues.FirstOrDefault(value => value.ValueCount != 0);
                if (maxCountValue != null)
                {
                    OptionListValues.ForEach(value =>
                            value.ChangedValueCountWithoutEvents(
                                maxCountValue.ValueCount));
                }
            }

            if (isListOption || isArticleOption)
            {
                // An entry that already reports itself selected wins; otherwise the entry whose
                // value matches the service's default value is chosen, and null is set when
                // neither exists.
                SelectedValue = OptionListValues.FirstOrDefault(item => item.IsSelected) ??
                                OptionListValues.FirstOrDefault(item => item.GetValue() == defaultValue);
            }
        }

        bool OnShowDescriptionCommandCanExecute()
        {
            if (string.IsNullOrEmpty(OptionDescription))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The description panel receives this instance as its information, which
        /// DescriptionViewModel requires; the command is enabled only when a localized description
        /// exists.
        /// </summary>
        void OnShowDescriptionCommandExecute()
        {
            ConfigurationWizardHelper.RaiseOpenAdditionalInfo(ConfigurationWizardConstants.AdditionalInfoTypes.OptionDescription,
                this);
        }

        bool OnShowNewTechnicalCompareCommandCanExecute()
        {
            return OptionType == "Article" && ShowTechnicalCompare;
        }

        void OnShowNewTechnicalCompareCommandExecute()
        {
            ConfigurationWizardHelper.RaiseOpenAdditionalInfo(ConfigurationWizardConstants.AdditionalInfoTypes.TechnicalCompare, this);
        }

        public override void Refresh()
        {
            // List-based options delegate to their entries, which reread their selection state;
            // plain options reread the "Value" property as a string, and a missing value stays
            // null. The field is set without the setter, so Refresh never calls EditOption and the
            // notification is raised by hand.
            if (OptionListValues != null)
            {
                foreach (var optionListValue in OptionListValues)
                {
                    optionListValue.Refresh();
                }
            }
            else
            {
                _optionValue = _option.GetProperty("Value");
                _optionValue = _optionValue?.ToString();

                RaisePropertyChanged("OptionValue");
            }

            // Activity and visibility are recomputed by the helper on every read, so raising these
            // notifications is enough for the view to pick up new states.
            RaisePropertyChanged("IsOptionActiv");
            RaisePropertyChanged("IsOptionVisible");
        }

        #endregion
    }
}
