// UnderlineLabel: a heading text shown underlined; Label is the text (269's order list header binds it).
using System.Windows;

namespace Cyravex.Windows.Controls
{
    public class UnderlineLabel : System.Windows.Controls.TextBlock
    {
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register(nameof(Label), typeof(string), typeof(UnderlineLabel),
                                        new PropertyMetadata(null, (d, e) => ((UnderlineLabel)d).Text = (string)e.NewValue));

        public UnderlineLabel()
        {
            TextDecorations = System.Windows.TextDecorations.Underline;
        }

        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }
    }
}
