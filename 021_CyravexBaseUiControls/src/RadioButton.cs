namespace Cyravex.Base.Ui.Controls;

/// <summary>
/// Radio button of the Base.Ui style.
/// </summary>
public class RadioButton : System.Windows.Controls.RadioButton
{
}
