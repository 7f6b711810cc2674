/*
 * Code-behind for the Generic theme markup, adding only a public constructor that does nothing.
 */
#region Using directives

using System.Diagnostics.CodeAnalysis;
using System.Windows;

#endregion

namespace Desktop.Converter.UI.Frontend.Themes
{
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    public partial class Generic
    {
        #region Construction

        public Generic()
        {
        }

        #endregion
    }
}
