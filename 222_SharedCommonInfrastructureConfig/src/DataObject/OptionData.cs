using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Shared.Common.Infrastructure.ConfigurationEngine.DataObject
{
    /// <summary>
    /// DataObject for a single option of the configuration
    /// </summary>
    internal class OptionData : IOptionData
    {
        /// <summary>
        /// Always null or one of the enabled choices, because the Selected setter enforces it.
        /// </summary>
        private ChoiceDef _selected;
        /// <summary>
        /// Holds ids, not ChoiceDef instances, so a choice is matched by Id alone.
        /// </summary>
        private readonly ISet<string> _enabledChoiceIds = new HashSet<string>();

        public OptionData(OptionDef option, string groupName)
        {
            Option = option;
            GroupName = groupName;
            ReadOnly = Option.ReadOnly;
        }

        /// <summary>
        /// The asociated <see cref="OptionDef"/>
        /// </summary>
        public OptionDef Option { get; }

        /// <summary>
        /// Selected <see cref="ChoiceDef"/>
        /// </summary>
        public ChoiceDef Selected
        {
            get => _selected;
            set
            {
                // A choice that is not enabled, or null, clears the selection instead of being
                // stored.
                _selected = _enabledChoiceIds.Contains(value?.Id) ? value : null;
                // The numeric range follows the selection; with nothing selected it collapses to
                // 0..0.
                NumMinimum = _selected?.NumMinimum ?? 0;
                NumMaximum = _selected?.NumMaximum ?? 0;
            }
        }

        /// <summary>
        /// Quantity for the selected <see cref="ChoiceDef"/>
        /// </summary>
        public string Input { get; set; }

        /// <summary>
        /// The minimum number, if the <see cref="OptionDef"/> is a numeric up/down
        /// </summary>
        public int NumMinimum { get; set; } = 0;

        /// <summary>
        /// The maximum number, if the <see cref="OptionDef"/> is a numeric up/down
        /// </summary>
        public int NumMaximum { get; set; } = 0;

        /// <summary>
        /// The GroupName is only used to categorize similar options.
        /// Option could be aggregated in SetGet via this GroupName.
        /// This is necessary, because option could be splitted in different <see cref="OptionDef"/> for output reasons (for example short options are stored in own options)
        /// </summary>
        public string GroupName { get; }

        /// <summary>
        /// ReadOnly for changing the value of the selector
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Converts the <see cref="OptionData"/> of this object to a <see cref="IOption"/>, which is used to respond to the client.
        /// Depending on the <see cref="RenderType"/>, the option will be build.
        /// - Checkbox:    <see cref="RenderTypes.RadioButton"/>
        /// - Combobox:    <see cref="RenderTypes.DropDownList"/>
        /// - NumericUpDown:    <see cref="RenderTypes.DropDownList"/>
        /// </summary>
        /// <param name="translationHelper">Translation helper is necessary for text translation</param>
        /// <returns>The converted <see cref="IOption"/></returns>
        public IOption ConvertToOption(ITranslationHelper translationHelper)
        {
            var optionValues = new List<IOptionValue>();

            switch (Option.RenderType)
            {
                // The check state becomes the value text, so the client sees "True" or "False"
                // rather than translated text.
                case RenderType.Checkbox:
                    // ToString() for checkbox to use "False" and "True"
                    optionValues.AddRange(EnabledChoices().Select(choiceDef => new OptionValue(choiceDef.Id, choiceDef.IsChecked.ToString())));
                    // The current value is found by choice id; a selected choice that is not
                    // listed shows no current value.
                    return new Option(Option.Id, GroupName, translationHelper.GetText(Option.Text), optionValues, optionValues.FirstOrDefault(a => a.Id == (Selected?.Id)), RenderTypes.Checkbox, helpPageUri: null, visible: true, readOnly: ReadOnly);

                case RenderType.Combobox:
                    foreach (var choiceDef in EnabledChoices())
                    {
                        optionValues.Add(new OptionValue(choiceDef.Id, translationHelper.GetText(choiceDef.Text)));
                    }

                    return new Option(Option.Id, GroupName, translationHelper.GetText(Option.Text), optionValues , optionValues.FirstOrDefault(a => a.Id == (Selected?.Id)), RenderTypes.Combobox, helpPageUri: null, visible: true, readOnly: ReadOnly);

                case RenderType.NumericUpDown:
                    // One entry per integer in the range, e.g. NumMinimum 2 and NumMaximum 5 give
                    // "2","3","4","5"; a maximum below the minimum gives an empty list.
                    for (var current = NumMinimum; current <= NumMaximum; current++)
                    {
                        var numberAsString = current.ToString();
                        optionValues.Add(new OptionValue(numberAsString, numberAsString));
                    }

                    // Unlike the other kinds, the current value is matched against Input, not
                    // against the selected choice.
                    return new Option(Option.Id, GroupName, translationHelper.GetText(Option.Text), optionValues, optionValues.FirstOrDefault(a => a.Id == Input), RenderTypes.Combobox, helpPageUri: null, visible: true, readOnly: ReadOnly);

                default:
                    // Render types without a case here produce no option at all, so callers must
                    // handle null.
                    return null;
            }
        }

        /// <summary>
        /// Sets the value, which is specified in <see cref="IOptionValue"/>
        /// </summary>
        /// <param name="changedValue">Option value, which to set</param>
        public void SetOptionValue(IOptionValue changedValue)
        {
            switch (Option.RenderType)
            {
                case RenderType.Checkbox:
                    // Values that do not parse as a boolean leave the selection unchanged.
                    if (!bool.TryParse(changedValue.Value, out var isChecked))
                    {
                        break;
                    }

                    // No break, so if several enabled choices share the check state, the last of
                    // them wins.
                    foreach (var choiceDef in EnabledChoices())
                    {
                        if (choiceDef.IsChecked == isChecked)
                        {
                            Selected = choiceDef;
                        }
                    }
                    break;

                case RenderType.Combobox:
                    foreach (var choiceDef in EnabledChoices())
                    {
                        if (choiceDef.Id == changedValue?.Id)
                        {
                            Selected = choiceDef;
                        }
                    }
                    break;

                case RenderType.NumericUpDown:
                    // A numeric option always uses its first enabled choice; only Input carries
                    // the chosen number, kept as the raw string.
                    Selected = EnabledChoices().FirstOrDefault();
                    Input = changedValue?.Value;
                    break;
            }
        }

        /// <summary>
        /// Sets the default value for the selector
        /// </summary>
        public void SetDefault()
        {
            ChoiceDef defaultChoice = null;
            // The first enabled choice is the fallback; an enabled choice flagged IsDefault
            // replaces it and stops the search.
            foreach (var choiceDef in EnabledChoices())
            {
                if (defaultChoice == null)
                {
                    defaultChoice = choiceDef;
                }

                if (choiceDef.IsDefault)
                {
                    defaultChoice = choiceDef;

                    break;
                }
            }

            if (defaultChoice != null)
            {
                Selected = defaultChoice;
                if (defaultChoice.QuantityField == QuantityField.Input)
                {
                    // Input is set only for input-quantity choices; otherwise it keeps its earlier
                    // value.
                    Input = defaultChoice.DefaultInput;
                }
            }
            else
            {
                Selected = null;
                Input = string.Empty;
            }
        }

        /// <summary>
        /// Sets the empty value for the selector
        /// </summary>
        public void SetEmpty()
        {
            ChoiceDef emptyChoice = null;
            foreach (var choiceDef in EnabledChoices())
            {
                // A choice whose Value is null or empty stands for "nothing chosen".
                if (string.IsNullOrEmpty(choiceDef.Value))
                {
                    emptyChoice = choiceDef;
                    break;
                }
            }

            if (emptyChoice != null)
            {
                Selected = emptyChoice;
                if (emptyChoice.QuantityField == QuantityField.Input)
                {
                    Input = "0";
                }
            }
            else
            {
                // Quantity options, and editable digit or short options, must keep a selection, so
                // they take the default with a quantity of 0 instead of being cleared.
                if (Option.Output == OutputType.DigitWithQuantity || Option.Output == OutputType.Quantity || ((Option.Output == OutputType.ShortOption || Option.Output == OutputType.Digit) && !Option.ReadOnly))
                {
                    SetDefault();
                    Input = "0";
                }
                else
                {
                    Selected = null;
                    Input = string.Empty;
                }
            }
        }

        /// <summary>
        /// Enables the choice
        /// </summary>
        /// <param name="def"><see cref="ChoiceDef"/></param>
        public void EnableChoice(ChoiceDef def) => _enabledChoiceIds.Add(def.Id);

        /// <summary>
        /// Disables the choice
        /// </summary>
        /// <param name="def"><see cref="ChoiceDef"/></param>
        public void DisableChoice(ChoiceDef def) => _enabledChoiceIds.Remove(def.Id);

        /// <summary>
        /// Enumerates all enabled choices
        /// </summary>
        /// <returns>Enabled choices</returns>
        public IEnumerable<ChoiceDef> EnabledChoices()
        {
            // Yields in definition order, not in the order the choices were enabled.
            foreach (var choiceDef in Option.Choices)
            {
                if (_enabledChoiceIds.Contains(choiceDef.Id))
                {
                    yield return choiceDef;
                }
            }
        }

        /// <summary>
        /// Gets the selected quantity
        /// </summary>
        /// <returns></returns>
        public int GetSelectedQuantity()
        {
            if (Selected != null)
            {
                // A fixed-quantity choice returns its own quantity and ignores Input.
                if (Selected.QuantityField == QuantityField.None)
                {
                    return Selected.Quantity;
                }

                if (Selected.QuantityField == QuantityField.Input)
                {
                    // Input that is empty or not an integer counts as 0.
                    if (int.TryParse(Input, out var quantity))
                    {
                        return quantity;
                    }
                }
            }

            return 0;
        }
    }
}
