/*
 * When OptionData converts an option, only Checkbox, Combobox and NumericUpDown produce one; the
 * others give null.
 */
namespace Shared.Common.Infrastructure.ConfigurationEngine.Definition.Enum
{
    public enum RenderType
    {
        None,
        Combobox,
        Checkbox,
        EditBox,
        RadioBox,
        ComboBoxWithPicture,
        NumericUpDown
    }
}
