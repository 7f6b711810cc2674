/*
 * Displays, for a colour label area, one article property's value. The area entry keyed as the
 * colour property name, applied through SetPropertyFromDbEntry, supplies the property name; the
 * constructor then looks that name up on the article and stores the result as text in
 * PropertyValue.
 */
using System.Collections.Generic;
using Cyravex;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Services.Graphics;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas
{
    /// <summary>
    /// ViewModel für die Farblabelbereiche. Zeigt den Wert der konfigurierten Eigenschaft des Artikels.
    /// </summary>
    internal class ColorActionFieldViewModel : ActionFieldAreaViewModel
    {
        private readonly Article _article;
        /// <summary>
        /// Name of the article property to show; it stays null until an entry with the colour
        /// property name key is applied.
        /// </summary>
        private string _actionFieldProperty;
        /// <summary>
        /// Wert der Property des Artikels.
        /// </summary>
        public string PropertyValue { get; private set; }

        public ColorActionFieldViewModel(IEnumerable<GraphicAreaProperty> actionFieldProperties, GraphicMetaInfos graphicMetaInfo, Article article) : base(actionFieldProperties, graphicMetaInfo, false)
        {
            _article = article;
            // Runs after the base constructor and the article assignment. If no property name has
            // been captured by then, PropertyValue stays null.
            SetArticlePropertyValue();
        }

        protected override void SetPropertyFromDbEntry(GraphicAreaProperty graphicAreaProperty)
        {
            base.SetPropertyFromDbEntry(graphicAreaProperty);
            // Entries with other keys get only the base handling.
            if (graphicAreaProperty.PropertyEnum == AreaPropertyKeys.ColorPropertyName)
            {
                _actionFieldProperty = graphicAreaProperty.Value;
            }
        }

        /// <summary>
        /// Setzt den Wert der konfigurierten Eigenschaft des Artikels.
        /// </summary>
        private void SetArticlePropertyValue()
        {
            if (_article == null || string.IsNullOrWhiteSpace(_actionFieldProperty))
                return;
            // A property the article does not return yields null rather than an empty string.
            PropertyValue = _article.GetProperty(_actionFieldProperty)?.ToString();
        }
    }
}
