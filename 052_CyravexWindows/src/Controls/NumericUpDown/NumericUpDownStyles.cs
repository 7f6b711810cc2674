/*
 * Selects one of three named styles for the numeric up-down control.
 */
namespace Cyravex.Windows.Controls.NumericUpDown
{

    public enum NumericUpDownStyles
    {
        Normal,
        Simple,
        Limits
    }

}
