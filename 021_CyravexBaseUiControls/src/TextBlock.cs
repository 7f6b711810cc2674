namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// The text block of the Cyravex controls (styled by <see cref="TextBlockStyle"/> resources); it shows text as
    /// the WPF text block does.
    /// </summary>
    public class TextBlock : System.Windows.Controls.TextBlock
    {
    }
}
