/*
 * Extends the shared globalization contract with lookups that return a BitmapSource for a picture
 * id.
 */
using System.Globalization;
using System.Windows.Media.Imaging;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Common.Infrastructure.Globalization
{
    public interface ISizerDesktopGlobalization : ISizerGlobalization
    {
        #region Methods

        BitmapSource GetTranslatedPicture(string id, CultureInfo culture);

        /// <summary>
        /// This overload takes no culture argument.
        /// </summary>
        BitmapSource GetTranslatedPicture(string id);

        #endregion
    }
}
