/*
 * Shows a MessageBox whose message and caption are looked up by id through an ITextProvider. Some
 * overloads add fixed text after the looked-up message. The string overloads forward to the
 * generic ones with T set to string.
 */
using System.Windows;
using Cyravex.Text;


namespace Cyravex.Windows
{
    public static class LocaleTextMessageBox
    {
        public static MessageBoxResult Show<T>(ITextProvider<T> provider, T messageBoxTextId,
                                                T captionId, string localeIndependentText,
                                            MessageBoxButton button, MessageBoxImage icon)
        {
            // The fixed text is joined straight onto the looked-up message with no separator, so
            // any space or punctuation between them has to be in one of the two strings.
            return MessageBox.Show(provider.GetText(messageBoxTextId) + localeIndependentText,
                                    provider.GetText(captionId), button, icon);
        }

        public static MessageBoxResult Show<T>(ITextProvider<T> provider, T messageBoxTextId,
                                        T captionId, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(provider.GetText(messageBoxTextId),
                                    provider.GetText(captionId), button, icon);
        }

        public static MessageBoxResult Show(ITextProvider<string> provider, string messageBoxTextId,
                                    string captionId, MessageBoxButton button, MessageBoxImage icon)
        {
            // The explicit <string> is needed here. Without it, overload resolution prefers this
            // non-generic method over the generic one, so the call would recurse into itself.
            return Show<string>(provider, messageBoxTextId, captionId, button, icon);
        }

        public static MessageBoxResult Show(ITextProvider<string> provider, string messageBoxTextId,
                                            string captionId, string localeIndependentText,
                                            MessageBoxButton button, MessageBoxImage icon)
        {
            return Show<string>(provider, messageBoxTextId, captionId, localeIndependentText,
                                button, icon);
        }
    }
}
