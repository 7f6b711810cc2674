/*
 * Applies the shared number-only logic to a plain TextBox by exposing it as m_TextBox and copying
 * its text into PreviewText after every change.
 */
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Common.Ui.Behaviors;

public class TextBoxOnlyNumberBehaviour : OnlyNumberBehaviorBase<TextBox>
{
    protected override TextBox m_TextBox => AssociatedObject;

    protected override void OnSetup()
    {
        base.OnSetup();
        AssociatedObject.TextChanged += OnTextChanged;
    }

    protected override void OnCleanup()
    {
        base.OnCleanup();
        if (AssociatedObject is not null)
        {
            AssociatedObject.TextChanged -= OnTextChanged;
        }
    }

    private void OnTextChanged(object sender, TextChangedEventArgs e)
    {
        // Runs after the edit is applied, so PreviewText receives the box's full current text.
        PreviewText = AssociatedObject.Text;
    }
}
