// Stand-in for ComponentOne's C1.WPF.RichTextBox.C1RichTextBox, written from its callers: a WPF RichTextBox whose
// document hyperlinks, when clicked, raise RequestNavigate with the clicked hyperlink (NavigateUri).
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.componentone.com/winfx/2006/xaml", "C1.WPF.RichTextBox")]

namespace C1.WPF.RichTextBox
{
    public class RequestNavigateEventArgs : EventArgs
    {
        public RequestNavigateEventArgs(Hyperlink hyperlink)
        {
            Hyperlink = hyperlink;
        }

        public Hyperlink Hyperlink { get; }
    }

    public class C1RichTextBox : System.Windows.Controls.RichTextBox
    {
        public C1RichTextBox()
        {
            AddHandler(Hyperlink.ClickEvent, new RoutedEventHandler((sender, e) =>
            {
                if (e.OriginalSource is Hyperlink hyperlink)
                {
                    RequestNavigate?.Invoke(this, new RequestNavigateEventArgs(hyperlink));
                }
            }));
        }

        public event EventHandler<RequestNavigateEventArgs> RequestNavigate;
    }
}
