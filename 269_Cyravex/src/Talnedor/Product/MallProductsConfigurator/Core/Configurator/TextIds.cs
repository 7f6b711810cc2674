using System;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator
{
    /// <summary>
    /// Record equality also compares GroupSuffixFunc, so two instances are equal only when they
    /// hold equal delegates.
    /// </summary>
    public record TextIds
    {
        /// <summary>
        /// The id for the text that is shown as header if articles instead of an external
        /// configurator are shown.
        /// </summary>
        public string HeaderTextId { get; init; } = string.Empty;

        /// <summary>
        /// The id for the text that is shown as body if articles instead of an external
        /// configurator are shown.
        /// </summary>
        public string DescriptionTextId { get; init; } = string.Empty;

        /// <summary>
        /// The text used as title for the grouped article (it will get the calculated
        /// index number appended.
        /// </summary>
        public string GroupTextId { get; init; } = string.Empty;

        /// <summary>
        /// Returns a suffix that should be added to grouped articles to properly differentiate them.
        /// The provided number is the count of items that have been processed so far.
        /// </summary>
        public Func<int, string> GroupSuffixFunc { get; init; } = _ => string.Empty;

        /// <summary>
        /// The text id used to show an information text about external configurators that don't
        /// support offer calculation configuration. If null or empty no text will be shown.
        /// </summary>
        public string OnlyWithInternetTextId { get; init; } = string.Empty;

        /// <summary>
        /// The textid of the default article that is used if no other article is
        /// provided by the configurator.
        /// </summary>
        public string DefaultArticleTextId
        {
            get => _defaultArticleTextId;
            init
            {
                _defaultArticleTextId = value;
                // The accessory id is derived only while it is still empty, so initializer order
                // matters: setting DefaultAccessoryTextId before this property keeps it, and
                // setting it after overwrites the derived value. Example: "Mall.Door" gives
                // "Mall.Door.Accessory". A with-copy already carries the old accessory id, so
                // changing only this property there does not re-derive it.
                DefaultAccessoryTextId = string.IsNullOrEmpty(DefaultAccessoryTextId) ? value + ".Accessory" : DefaultAccessoryTextId;
            }
        }

        /// <summary>
        /// The textid of the default accessory article that is used if no other
        /// article is prvided by the configurator.
        /// </summary>
        public string DefaultAccessoryTextId { get; init; } = string.Empty;

        /// <summary>
        /// The id used to show the header text if an error occurred on proccessing action links
        /// for added articles.
        /// </summary>
        public string ErrorHeaderTextId { get; init; } = string.Empty;

        /// <summary>
        /// The id used to show the error text if an error occurred on proccessing action links
        /// for added articles.
        /// </summary>
        public string ErrorTextId { get; init; } = string.Empty;

        /// <summary>
        /// The id used to show the header text shown if the connection to the external page
        /// could not be extablished correctly.
        /// </summary>
        public string ConnectionFailedHeaderTextId { get; init; } = string.Empty;

        /// <summary>
        /// The id used to show the error text shown if the connection to the external page
        /// could not be extablished correctly.
        /// </summary>
        public string ConnectionFailedTextId { get; init; } = string.Empty;

        /// <summary>
        /// This is the backing field for the init accessor, which has a side effect. Its
        /// initializer runs before any object initializer, so the getter returns an empty string
        /// when the property is never set.
        /// </summary>
        private readonly string _defaultArticleTextId = string.Empty;
    }
}
