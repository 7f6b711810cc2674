using System;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.ViewModels;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser;

/// <summary>
/// <c>ArticleChooserPresenterFactory</c>.
/// </summary>
public class ArticleChooserPresenterFactory
{
    #region Private consts

    #region Error messages

    private const string BaseErrorText = "Could not load ArticleChooserMetaInfos";

    #endregion // Error messages

    #endregion // Private consts

    #region Public methods

    /// <summary>
    /// Processes <paramref name="metaInfos"/> and returns a new <see cref="IArticlesChooserPresenter"/> according to them.
    /// </summary>
    /// <param name="metaInfos"><c>ArticleChooserMetaInfos</c>.</param>
    /// <exception cref="ArticleChooserPresenterException">Something went wrong during generation of the <see cref="IArticlesChooserPresenter"/>.</exception>
    /// <returns>A new, matching <see cref="IArticlesChooserPresenter"/>.</returns>
    public static IArticlesChooserPresenter GetSelectorPresenter(ArticleChooserMetaInfos metaInfos)
    {
        // A null argument is wrapped so callers only need to handle
        // ArticleChooserPresenterException.
        if (metaInfos == null)
        {
            throw new ArticleChooserPresenterException(BaseErrorText, new ArgumentNullException(nameof(metaInfos)));
        }

        // Settings that fail validation give the same exception with no inner cause, so the dialog
        // model is never built from incomplete settings.
        if (!metaInfos.Validate())
        {
            throw new ArticleChooserPresenterException(BaseErrorText);
        }

        // Every valid set of settings currently produces a catalog item chooser.
        return new CatalogItemChooserViewModel(metaInfos);
    }

    #endregion // Public methods
}
