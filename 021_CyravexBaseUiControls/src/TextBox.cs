namespace Cyravex.Base.Ui.Controls;

/// <summary>
/// Text box of the Base.Ui style.
/// </summary>
public class TextBox : System.Windows.Controls.TextBox
{
}
