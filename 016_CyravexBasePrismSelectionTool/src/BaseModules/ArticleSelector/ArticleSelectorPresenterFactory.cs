/*
 * Validates a metadata object before building the article selector view model from it. The public
 * static entry checks each required member of the ArticleSelectorMetaInfos in a fixed order. Only
 * when every check passes does it construct an ArticleSelectorViewModel from that same object and
 * return it as an IArticleSelectorPresenter. A failed check throws an
 * ArticleSelectorPresenterException whose message is the same in every case, so only the inner
 * exception tells which member was missing.
 */
using System;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ViewModels;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector
{
  public class ArticleSelectorPresenterFactory
  {
    /// <summary>
    /// Checks run top to bottom and stop at the first null, so an object missing both Messenger and
    /// SolutionGraph reports only Messenger. The method returns true whenever no check throws.
    /// </summary>
    private static bool CheckMetaInfos(ArticleSelectorMetaInfos metaInfos)
    {
      // A null object is wrapped with an ArgumentNullException as the inner exception. The member
      // checks below instead use a plain Exception whose text names the member.
      if (metaInfos == null)
      {
        throw new ArticleSelectorPresenterException("Could not load ArticleSelectorMetaInfos", new ArgumentNullException(nameof (metaInfos)));
      }
      if (metaInfos.ChangeTracking == null)
      {
        throw new ArticleSelectorPresenterException("Could not load ArticleSelectorMetaInfos", new Exception("ChangeTracking not set."));
      }
      if (metaInfos.CommercialService == null)
      {
        throw new ArticleSelectorPresenterException("Could not load ArticleSelectorMetaInfos", new Exception("CommercialService not set."));
      }
      if (metaInfos.LocalAppComponent == null)
      {
        throw new ArticleSelectorPresenterException("Could not load ArticleSelectorMetaInfos", new Exception("LocalAppComponent not set."));
      }
      if (metaInfos.Messenger == null)
      {
        throw new ArticleSelectorPresenterException("Could not load ArticleSelectorMetaInfos", new Exception("Messenger not set."));
      }
      if (metaInfos.ProductService == null)
      {
        throw new ArticleSelectorPresenterException("Could not load ArticleSelectorMetaInfos", new Exception("ProductService not set."));
      }
      if (metaInfos.SolutionGraph == null)
      {
        throw new ArticleSelectorPresenterException("Could not load ArticleSelectorMetaInfos", new Exception("SolutionGraph not set."));
      }
      if (metaInfos.StateMachineClientApplication == null)
      {
        throw new ArticleSelectorPresenterException("Could not load ArticleSelectorMetaInfos", new Exception("StateMachineClientApplication not set."));
      }
      if (metaInfos.StateMachineClientBusiness == null)
      {
        throw new ArticleSelectorPresenterException("Could not load ArticleSelectorMetaInfos", new Exception("StateMachineClientBusiness not set."));
      }
      if (metaInfos.TextAppComponent == null)
      {
        throw new ArticleSelectorPresenterException("Could not load ArticleSelectorMetaInfos", new Exception("TextAppComponent not set."));
      }
      if (metaInfos.GetArticleText == null)
      {
        throw new ArticleSelectorPresenterException("Could not load ArticleSelectorMetaInfos", new Exception("GetArticleText not set."));
      }
      if (metaInfos.SummaryHeight == null)
      {
        throw new ArticleSelectorPresenterException("Could not load ArticleSelectorMetaInfos", new Exception("SummaryHeight not set."));
      }
      if (metaInfos.SummaryMinHeight == null)
      {
        throw new ArticleSelectorPresenterException("Could not load ArticleSelectorMetaInfos", new Exception("SummaryMinHeight not set."));
      }
      if (metaInfos.NavigationHeight == null)
      {
        throw new ArticleSelectorPresenterException("Could not load ArticleSelectorMetaInfos", new Exception("NavigationHeight not set."));
      }
      return true;
    }

    /// <summary>
    /// Callers get either a view model built from the same metaInfos instance that was just
    /// validated, or the exception raised by the checks.
    /// </summary>
    public static IArticleSelectorPresenter GetArticleSelectorPresenter(ArticleSelectorMetaInfos metaInfos)
    {
      return CheckMetaInfos(metaInfos) ? new ArticleSelectorViewModel(metaInfos) : null;
    }
  }
}
