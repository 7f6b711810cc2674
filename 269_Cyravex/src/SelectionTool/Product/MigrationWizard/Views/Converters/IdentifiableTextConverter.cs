/*
 * Resolves display text for migration items bound in WPF, with the converter parameter choosing
 * the mode: "MLFB", "Text", "Description", or any other value for formatted item text. The "MLFB"
 * and "Text" modes work from the first involved Article's first comma-separated Mlfb. The default
 * mode uses the item's localized text as a format string and fills it with the item's involved
 * objects, each rendered as text. Every lookup goes through services from the global
 * ServiceLocator: the product service resolves article keys and the text component resolves text
 * ids.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.Services;
using Cyravex.Business.ValueObjects;
using Cyravex.Logging;
using Cyravex.ServiceLocation;
using static Cyravex.Logging.GLog;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Views.Converters
{
    public class IdentifiableTextConverter : IValueConverter
    {
        /// <summary>
        /// Prefers product-service text for the single MLFB, or for TextId when there is no
        /// involved Article; if the service echoes the key back, it falls back to the text
        /// component's entry for TextId, and returns the echoed key only when that entry is empty.
        /// </summary>
        private static object? GetArticleTextWithInvolvedObjects(IIdentifiable identifiable)
        {
            var firstMlfbFromArticle = GetSingleMlfb(identifiable);
            var localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
            var idText = ServiceLocator.Current.GetInstance<IProductService>().GetIdText(firstMlfbFromArticle ?? identifiable.TextId, localeAppComponent.CurrentCulture, false);
            if (idText == (firstMlfbFromArticle ?? identifiable.TextId))
            {
                var textFromMigrationProvider = ServiceLocator.Current.GetInstance<Base.Text.ITextAppComponent>().GetText(identifiable.TextId);
                if (!string.IsNullOrEmpty(textFromMigrationProvider))
                {
                    return textFromMigrationProvider;
                }

                return idText;
            }

            return idText;
        }

        public string GetDescription(ISelectionOption selectionOption)
        {
            if (string.IsNullOrEmpty(selectionOption?.DescriptionTextId))
            {
                return string.Empty;
            }

            return GetText(selectionOption.DescriptionTextId);
        }

        /// <summary>
        /// Descriptions are stored under the item's text id with a ".Description" suffix.
        /// </summary>
        public string GetDescription(IIdentifiable identifiable)
        {
            if (string.IsNullOrEmpty(identifiable?.TextId))
            {
                return string.Empty;
            }

            return GetText(identifiable.TextId + ".Description");
        }

        /// <summary>
        /// Picks the first entry of a comma-separated Mlfb, so "A,B" gives "A"; returns null when
        /// no involved Article exists.
        /// </summary>
        private static string? GetSingleMlfb(IIdentifiable identifiable)
        {
            var firstInvolvedArticle = identifiable.InvolvedObjects?.OfType<Article>().FirstOrDefault();
            if (firstInvolvedArticle == null)
            {
                return null;
            }

            var firstMlfbFromArticle = firstInvolvedArticle.Mlfb;
            if (firstInvolvedArticle.Mlfb.Contains(","))
            {
                firstMlfbFromArticle = firstInvolvedArticle.Mlfb.Split(',').FirstOrDefault();
            }

            return firstMlfbFromArticle;
        }

        /// <summary>
        /// Renders an involved object: an Article by its Mlfb through the product service, a TextId
        /// through the text component, and anything else by ToString; null gives an empty string.
        /// </summary>
        public string GetText(object obj)
        {
            if (obj == null)
            {
                return string.Empty;
            }

            var objString = obj.ToString();
            if (obj is Article article)
            {
                var localeAppComponent = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
                objString = ServiceLocator.Current.GetInstance<IProductService>().GetIdText(article.Mlfb, localeAppComponent.CurrentCulture, false);
            }
            else if (obj is TextId textId)
            {
                objString = ServiceLocator.Current.GetInstance<Base.Text.ITextAppComponent>().GetText(textId.Id);
            }

            return objString;
        }

        /// <summary>
        /// Treats a null lookup, or one that returns the id unchanged, as missing, so
        /// "X.Description" with no entry yields an empty string instead of the raw id.
        /// </summary>
        private static string GetText(string textId)
        {
            var text = ServiceLocator.Current.GetInstance<Base.Text.ITextAppComponent>().GetText(textId);
            return text != null && text != textId ? text : string.Empty;
        }

        /// <summary>
        /// The resolved text serves as a composite format string whose placeholders {0}, {1}, and
        /// so on take the involved objects rendered by GetText(object).
        /// </summary>
        public string GetTextIdWithInvolvedObjects(IIdentifiable identifiable)
        {
            if (string.IsNullOrEmpty(identifiable?.TextId))
            {
                return string.Empty;
            }

            var textProvider = ServiceLocator.Current.GetInstance<ITextAppComponent>();
            if (textProvider == null)
            {
                return string.Empty;
            }

            // textId here holds the resolved text, not the id; with no involved objects it is
            // returned unformatted.
            var textId = textProvider.GetText(identifiable.TextId);
            if (identifiable.InvolvedObjects == null || !identifiable.InvolvedObjects.Any())
            {
                return textId;
            }

            var args = TransformInvolvedObjects(identifiable.InvolvedObjects).ToList();
            try
            {
                // A malformed pattern, or a placeholder beyond the argument count, throws; the
                // error is logged as a warning and the unformatted text is returned.
                return string.Format(textId, args.ToArray());
            }
            catch (Exception ex)
            {
                var msg = $"Exception occured during formatting text:\n'{textId}' [{args.Count()}]";
                GLog.Warning(this, new Exception(msg, ex));
                return textId;
            }
        }

        /// <summary>
        /// Keeps the rendered texts in input order, so argument i matches placeholder {i}.
        /// </summary>
        private IEnumerable<object?> TransformInvolvedObjects(IEnumerable<object> involvedObjects)
        {
            return involvedObjects.Select(involvedObject =>
            {
                return (object?)GetText(involvedObject);
            }).ToList();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value gives an empty string before the parameter is checked.
            if (value == null)
            {
                return string.Empty;
            }

            var identifiable = value as IIdentifiable;
            // A null parameter becomes an empty string and takes the default branch.
            switch (parameter?.ToString() ?? string.Empty)
            {
                case "MLFB":
                    // A value that is not IIdentifiable gives an empty string; an identifiable
                    // without an involved Article gives null.
                    return identifiable == null ? string.Empty : GetSingleMlfb(identifiable);

                case "Text":
                    return identifiable == null ? string.Empty : GetArticleTextWithInvolvedObjects(identifiable);

                case "Description":
                    if (value is ISelectionOption selectionOption)
                    {
                        return GetDescription(selectionOption);
                    }

                    // Any value that is not a selection option goes through the identifiable
                    // overload, where a non-identifiable value (null after the cast) yields an
                    // empty string.
                    return GetDescription(identifiable);

                default:
                    // An empty string returns early; other values that are not IIdentifiable reach
                    // GetTextIdWithInvolvedObjects as null and also yield an empty string.
                    if (value is string str && string.IsNullOrEmpty(str))
                    {
                        return string.Empty;
                    }

                    return GetTextIdWithInvolvedObjects(identifiable);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
