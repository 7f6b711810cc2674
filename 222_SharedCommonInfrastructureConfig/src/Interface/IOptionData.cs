using System.Collections.Generic;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Interface
{
    /// <summary>
    /// Current state of one option: its selection, quantity and enabled choices.
    /// </summary>
    public interface IOptionData
    {
        /// <summary>
        /// The asociated <see cref="OptionDef"/>
        /// </summary>
        OptionDef Option { get; }

        /// <summary>
        /// Selected <see cref="ChoiceDef"/>
        /// </summary>
        ChoiceDef Selected { get; set; }

        /// <summary>
        /// Quantity for the selected <see cref="ChoiceDef"/>
        /// </summary>
        string Input { get; set; }

        /// <summary>
        /// The minimum number, if the <see cref="OptionDef"/> is a numeric up/down
        /// </summary>
        int NumMinimum { get; set; }

        /// <summary>
        /// The maximum number, if the <see cref="OptionDef"/> is a numeric up/down
        /// </summary>
        int NumMaximum { get; set; }

        /// <summary>
        /// The GroupName is only used to categorize similar options.
        /// Option could be aggregated in SetGet via this GroupName.
        /// This is necessary, because option could be splitted in different <see cref="OptionDef"/> for output reasons (for example short options are stored in own options)
        /// </summary>
        string GroupName { get; }

        /// <summary>
        /// ReadOnly for changing the value of the selector
        /// </summary>
        bool ReadOnly { get; set; }

        /// <summary>
        /// Converts the <see cref="OptionData"/> of this object to a <see cref="IOption"/>, which is used to respond to the client
        /// Depending on the <see cref="RenderType"/>, the option will be build.
        /// - Checkbox:    <see cref="RenderTypes.RadioButton"/>
        /// - Combobox:    <see cref="RenderTypes.DropDownList"/>
        /// - NumericUpDown:    <see cref="RenderTypes.DropDownList"/>
        /// </summary>
        /// <param name="translationHelper">Translation helper is necessary for text translation</param>
        /// <returns>The converted option</returns>
        IOption ConvertToOption(ITranslationHelper translationHelper);

        /// <summary>
        /// Sets the value, which is specified in <see cref="IOptionValue"/>
        /// </summary>
        /// <param name="changedValue">Option value, which to set</param>
        void SetOptionValue(IOptionValue changedValue);

        /// <summary>
        /// Sets the default value for the selector
        /// </summary>
        void SetDefault();

        /// <summary>
        /// Sets the empty value for the selector
        /// </summary>
        void SetEmpty();

        /// <summary>
        /// Enables the choice
        /// </summary>
        /// <param name="def"><see cref="ChoiceDef"/></param>
        void EnableChoice(ChoiceDef def);

        /// <summary>
        /// Disables the choice
        /// </summary>
        /// <param name="def"><see cref="ChoiceDef"/></param>
        void DisableChoice(ChoiceDef def);

        /// <summary>
        /// Enumerates all enabled choices
        /// </summary>
        /// <returns>Enabled choices</returns>
        IEnumerable<ChoiceDef> EnabledChoices();

        /// <summary>
        /// Gets the selected quantity
        /// </summary>
        /// <returns></returns>
        int GetSelectedQuantity();
    }
}
