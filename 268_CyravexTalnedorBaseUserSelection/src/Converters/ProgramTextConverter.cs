/*
 * Looks up the program text for a text id through the text component and returns it. It returns an
 * empty string when the value is null, not a string or empty, or when the located text component
 * is null.
 */
using Cyravex.Base.Text;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.Talnedor.Base.UserSelection.Engine.Converters
{
    public class ProgramTextConverter : IValueConverter
    {
        public bool UseEmptyStringWhenResultEqualsTextId { get; set; }

        public bool ShowTextIdInsteadOfEmptyStringInDebug { get; set; }

        /// <summary>
        /// The method is virtual, so a subclass can change the lookup while keeping the same
        /// binding usage.
        /// </summary>
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return string.Empty;
            }

            var textService = ServiceLocator.Current.GetInstance<ITextAppComponent>();

            if (textService == null)
            {
                return string.Empty;
            }

            if (value is not string textId)
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(textId))
            {
                return string.Empty;
            }

            var text = textService.GetText(textId);

            // When the lookup hands back the id itself and UseEmptyStringWhenResultEqualsTextId is
            // set, the id is hidden; for example, id "A.B" returned as "A.B" becomes an empty
            // string.
            if (text.Equals(textId) && UseEmptyStringWhenResultEqualsTextId)
            {
                return string.Empty;
            }

            return text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
