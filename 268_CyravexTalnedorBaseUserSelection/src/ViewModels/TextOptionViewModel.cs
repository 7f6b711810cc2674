/*
 * Binds one named string option of the configurator model to the UI as a combo box, manual text, a
 * single mlfb or an IP address. The constructor folds special display types into a base type plus
 * nullability flags. Refresh fetches the option model by name and registers RefreshOption as its
 * change callback; each change then rebuilds the displayed list with conflict flags and re-raises
 * the bound properties. A nullable option puts a placeholder at the head of the list, and choosing
 * it clears the value.
 */
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.ValueObjects;
using Cyravex.ComponentModel;
using Cyravex.Base.Text;
using Cyravex.Text;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels
{
    public class TextOptionViewModel : OptionalValueViewModelBase
    {
        /// <summary>
        /// Set only for DynamicNullableMlfbComboBox; it makes _nullable follow the option model on
        /// each refresh instead of staying fixed.
        /// </summary>
        private readonly bool _isDynamicNullable;
        private readonly string _optionName;
        /// <summary>
        /// When true, NullableDefaultValue is offered as the first displayed value and stands for
        /// no value.
        /// </summary>
        private bool _nullable;
        private UserSelectionConfiguratorOptionalString _optionModel;
        private string _warningText;

        /// <summary>Whether the user may change the text (set from the option's attribute).</summary>
        public bool IsEditable { get; set; } = true;

        /// <summary>Whether the text is shown on several lines.</summary>
        public bool Multiline { get; set; }

        public TextOptionViewModel(IUserSelectionConfiguratorCore core, UserSelectionConfiguratorComposition compositionModel, string optionName, OptionStringDisplayTypes displayType, string nullableDefaultValue = "", bool sortByTranslations = false)
            : base(core, compositionModel)
        {
            IsIpc = false;
            // Maps special display types to the base type the view renders. For example,
            // NullableMlfbComboBox becomes MlfbComboBox with _nullable true. Any other type passes
            // through unchanged and leaves NullableDefaultValue unset.
            switch (displayType)
            {
                case OptionStringDisplayTypes.IpcMlfbComboBox:
                    DisplayType = OptionStringDisplayTypes.MlfbComboBox;
                    _nullable = false;
                    NullableDefaultValue = nullableDefaultValue;
                    IsIpc = true;
                    break;
                case OptionStringDisplayTypes.NullableProgramTextComboBox:
                    DisplayType = OptionStringDisplayTypes.ProgramTextComboBox;
                    _nullable = true;
                    NullableDefaultValue = nullableDefaultValue;
                    break;
                case OptionStringDisplayTypes.NullableMlfbComboBox:
                    DisplayType = OptionStringDisplayTypes.MlfbComboBox;
                    _nullable = true;
                    NullableDefaultValue = nullableDefaultValue;
                    break;
                case OptionStringDisplayTypes.DynamicNullableMlfbComboBox:
                    DisplayType = OptionStringDisplayTypes.MlfbComboBox;
                    _nullable = false;
                    NullableDefaultValue = nullableDefaultValue;
                    // Starts as non-nullable; RefreshOption then copies the Nullable flag from the
                    // option model.
                    _isDynamicNullable = true;
                    break;
                default:
                    DisplayType = displayType;
                    _nullable = false;
                    break;
            }

            _optionName = optionName;
            MaxLength = int.MaxValue;
            SortByTranslations = sortByTranslations;
            ShowTechnicalCompareCommand = new DelegateCommand(OnShowTechnicalCompareCommandExecute, OnShowTechnicalCompareCommandCanExecute);
        }

        /// <summary>
        /// Empty until Refresh has supplied an option model.
        /// </summary>
        public IEnumerable<string> AvailableValues => null == _optionModel ? Enumerable.Empty<string>() : _optionModel.AvailableValues;

        /// <summary>
        /// Example: a nullable option with NullableDefaultValue "" and available values A and B
        /// gives "", A, B; a non-nullable one gives A, B.
        /// </summary>
        public IEnumerable<string> DisplayedValues => _nullable ? new[] { NullableDefaultValue }.Concat(_optionModel.AvailableValues) : _optionModel.AvailableValues;

        public IEnumerable<AvailableTextValue> DisplayedValuesWithDetails { get; private set; }

        public OptionStringDisplayTypes DisplayType { get; }

        public bool SortByTranslations { get; }

        public bool HasValue => _optionModel.HasValue;

        public bool IsDeviceType => true;

        public IPAddress IpAddress
        {
            get
            {
                // Returns IPAddress.Any when the option is not an IP address field or holds no
                // value.
                if (DisplayType != OptionStringDisplayTypes.IpAddress || !_optionModel.HasValue)
                {
                    return IPAddress.Any;
                }

                // IPAddress.Parse throws FormatException if the stored text is not a valid
                // address.
                return IPAddress.Parse(_optionModel.Value);
            }
            set
            {
                // Compares the text form, so assigning the address already stored raises no
                // notifications.
                if (_optionModel.ValueIsEqualTo(value.ToString()))
                {
                    return;
                }

                _optionModel.Value = value.ToString();
                RaisePropertiesChanged();
            }
        }

        public bool IsIpc { get; }

        public int MaxLength { get; set; }

        public string NullableDefaultValue { private get; set; }

        public override UserSelectionConfiguratorOptionalValueBase Option => _optionModel;

        public string SelectedValue
        {
            get
            {
                if (_optionModel.HasValue)
                {
                    return _optionModel.Value;
                }
                // Falls back to the placeholder only for nullable options; a non-nullable option
                // without a value yields null.
                if (_nullable)
                {
                    return NullableDefaultValue;
                }
                return null;
            }
            set
            {
                // Selecting the placeholder while no value is set does nothing, e.g. re-selecting
                // "" in a cleared nullable combo box.
                if (!_optionModel.HasValue && NullableDefaultValue == value)
                {
                    return;
                }
                // Null never clears a value that is absent or already null.
                if (!_optionModel.HasValue || _optionModel.Value == null)
                {
                    if (value == null)
                    {
                        return;
                    }
                }
                if (_optionModel.ValueIsEqualTo(value))
                {
                    return;
                }

                // Manual input is trimmed and blank input is ignored, so typing " abc " stores
                // "abc" and typing only spaces keeps the old value.
                if (DisplayType == OptionStringDisplayTypes.ManualTextInput)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        return;
                    }
                    var newValue = value.Trim();
                    if (string.IsNullOrEmpty(newValue))
                    {
                        return;
                    }
                    // Checked again after trimming, because " abc " differs from a stored "abc"
                    // only before the trim.
                    if (_optionModel.ValueIsEqualTo(newValue))
                    {
                        return;
                    }

                    _optionModel.Value = newValue;
                }
                else
                {
                    // Choosing the placeholder clears the option instead of storing the
                    // placeholder text.
                    if (NullableDefaultValue == value)
                    {
                        _optionModel.ClearValue();
                    }
                    else
                    {
                        _optionModel.Value = value;
                    }
                }

                // Reached only when the value changed; it rebuilds the detail list so the UI sees
                // the new selection.
                RaisePropertiesChanged();
            }
        }

        public AvailableTextValue SelectedValueWithDetails
        {
            get
            {
                // Matches by text against the last built detail list. Returns null when the
                // selected value is not listed, e.g. for a non-nullable option without a value.
                return DisplayedValuesWithDetails.FirstOrDefault(v => v.Text == SelectedValue);
            }
            set
            {
                // A null selection from the UI is ignored and never clears the value.
                if (value != null)
                {
                    SelectedValue = value.Text;
                }
            }
        }

        public bool ShowOption => _optionModel.Visible;

        public DelegateCommand ShowTechnicalCompareCommand { get; }

        public string WarningText
        {
            get => _warningText;
            set
            {
                _warningText = value;
                RaisePropertyChanged(nameof(WarningText));
            }
        }

        private void ArticleSelectedAction(string mlfb)
        {
            // An empty or null mlfb leaves the option unchanged.
            if (!string.IsNullOrEmpty(mlfb))
            {
                _optionModel.Value = mlfb;
            }
        }

        public void ClearValue() => _optionModel.ClearValue();

        /// <summary>
        /// Enabled only for mlfb display types, and only when at least one value is available.
        /// </summary>
        private bool OnShowTechnicalCompareCommandCanExecute() => DisplayType == OptionStringDisplayTypes.SingleMlfb ? AvailableValues.Any() : (DisplayType == OptionStringDisplayTypes.MlfbComboBox || DisplayType == OptionStringDisplayTypes.NullableMlfbComboBox) && AvailableValues.Any();

        private void OnShowTechnicalCompareCommandExecute()
        {
            // Checked again because Execute can be invoked without consulting CanExecute.
            if (OnShowTechnicalCompareCommandCanExecute())
            {
                Core.RequestTechnicalCompare(AvailableValues, ArticleSelectedAction);
            }
        }

        protected override void RaisePropertiesChanged()
        {
            // Every displayed value, including the placeholder, is flagged when the option model
            // lists it as conflicting.
            var displayedWithDetails = DisplayedValues
                .Select(value => new AvailableTextValue(value, _optionModel.ConflictingValues.Contains(value)))
                .ToList();
            if (SortByTranslations)
            {
                // Orders by the translated text from the text component, not by the raw value.
                displayedWithDetails = displayedWithDetails.OrderBy(value => ServiceLocator.Current.GetInstance<ITextAppComponent>().GetText(value.Text)).ToList();
            }

            // Assigned before the notifications below so that bound views read the new list.
            DisplayedValuesWithDetails = displayedWithDetails;

            OnPropertyChanged(nameof(AvailableValues));
            OnPropertyChanged(nameof(DisplayedValues));
            OnPropertyChanged(nameof(DisplayedValuesWithDetails));
            OnPropertyChanged(nameof(SelectedValue));
            OnPropertyChanged(nameof(SelectedValueWithDetails));
            OnPropertyChanged(nameof(IpAddress));
            OnPropertyChanged(nameof(ShowOption));
            OnPropertyChanged(nameof(HasValue));
            OnPropertyChanged(nameof(Status));
            OnPropertyChanged(nameof(WarningText));
            
            // The command's enabled state depends on AvailableValues, which may just have changed.
            ShowTechnicalCompareCommand.RaiseCanExecuteChanged();
            base.RaisePropertiesChanged();
        }

        public override void Refresh()
        {
            base.Refresh();
            // Fetches the option model by name with RefreshOption as its callback. RefreshOption
            // then runs once to sync the view with the current state.
            _optionModel = RefreshOptionString(_optionModel, _optionName, RefreshOption);
            RefreshOption(null, null);
        }

        private void RefreshOption(object sender, ObjectChangedEventArgs e)
        {
            if (_isDynamicNullable)
            {
                // Picks up nullability before the list is rebuilt, so the placeholder appears or
                // disappears in the same pass.
                _nullable = _optionModel.Nullable;
            }

            RaisePropertiesChanged();
        }

        public override void Reset()
        {
            // Hands the current model and the callback to the base helper and keeps the model it
            // returns; the base reset runs afterwards.
            _optionModel = ResetOptionString(_optionModel, RefreshOption);
            base.Reset();
        }
    }
}
