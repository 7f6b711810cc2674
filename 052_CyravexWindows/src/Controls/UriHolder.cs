using System;
using System.Windows;
using System.Windows.Markup;

namespace Cyravex.Windows.Controls
{
    /// <summary>
    /// Holder to be able to specify source to ResourceDictionary in Style.
    /// </summary>
    public class UriHolder : DependencyObject, IUriContext
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public UriHolder()
        {
        }

        /// <summary>
        /// Constructor with uri source.
        /// </summary>
        /// <param name="uriSource">Sets the source uri.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public UriHolder(Uri uriSource)
        {
            // Null is rejected here, although the parameterless constructor leaves UriSource null
            // until it is set.
            ArgumentNullException.ThrowIfNull(uriSource);
            this.UriSource = uriSource;
        }

        /// <summary>
        /// Current base Uri.
        /// </summary>
        private Uri BaseUri
        {
            get => (Uri)GetValue(UriHolder.BaseUriProperty);
            set => SetValue(UriHolder.BaseUriProperty, value);
        }

        /// <summary>
        /// Specifies the source of the resource.
        /// </summary>
        public Uri UriSource
        {
            get => (Uri)GetValue(UriHolder.UriSourceProperty);
            set => SetValue(UriHolder.UriSourceProperty, value);
        }

        /// <summary>
        /// The XAML loader sets BaseUri through IUriContext, so a relative UriSource can be
        /// resolved against the location of the markup that declared the holder.
        /// </summary>
        Uri IUriContext.BaseUri
        {
            get => BaseUri;
            set => this.BaseUri = value;
        }

        /// <summary>
        /// Registered as a dependency property so the value can be set in styles and takes part in
        /// the property system, while the CLR accessor stays private.
        /// </summary>
        public static readonly DependencyProperty BaseUriProperty =
            DependencyProperty.Register(
                "BaseUri",
                typeof(Uri),
                typeof(UriHolder),
                new PropertyMetadata(null));

        public static readonly DependencyProperty UriSourceProperty =
            DependencyProperty.Register(
                "UriSource",
                typeof(Uri),
                typeof(UriHolder),
                new PropertyMetadata(null));
    }
}
