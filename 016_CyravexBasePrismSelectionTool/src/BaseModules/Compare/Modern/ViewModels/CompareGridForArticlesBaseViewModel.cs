/*
 * Adds article-specific comparison logic: it marks each article as comparable or not from the
 * table's status, builds the property tree from the table's rows and fills each comparable article
 * with its values. LoadArticlesAsync runs LoadCompare as a task and then FinishLoading, which sets
 * HasTop20 and clears IsLoading. CompareTable and CompareItems must be filled before loading
 * starts, because every step looks up articles by Mlfb.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels.Details;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels;

public abstract class CompareGridForArticlesBaseViewModel : CompareGridBaseViewModel
{
	private readonly ITextProvider<string> _textProvider;
	private readonly ITechnicalCompareService _technicalCompareService;
	private const string NoCompareCriteria = "Compare.Article.NoCompareCriteria";
	private const string NonComparable = "Compare.Article.NonComparable";

	protected CompareGridForArticlesBaseViewModel(
		CompareMetaInfos metaInfos,
		ITextProvider<string> textProvider,
		IDialogService dialogService,
		IPopupService popupService,
		ITechnicalCompareService technicalCompareService) : base(metaInfos, dialogService, popupService)
	{
		_textProvider = textProvider;
		_technicalCompareService = technicalCompareService;
	}

	/// <summary>
	/// ContinueWith without options runs FinishLoading however LoadCompare ends, so IsLoading is
	/// cleared even when it throws. The continuation ignores the antecedent, so that exception
	/// doesn't reach the returned task.
	/// </summary>
	protected Task LoadArticlesAsync() => Task.Factory.StartNew(LoadCompare)
		.ContinueWith(taskResult => { FinishLoading(); });


	protected void ValidateComparison(CompareTable compareTable)
	{
		foreach ((string mlfb, ComparisonStatus status) in compareTable.CompareTableResultsByMlfb)
		{
			// Only two statuses are handled, and any other value throws, as does an Mlfb missing
			// from CompareItems. Example: {A: Ok, B: ExternalIdIsMissing} marks A comparable and B
			// not, and it sets InfoText to the no-criteria text.
			switch (status)
			{
				case ComparisonStatus.ExternalIdIsMissing:
					SetInvalidCompareInfo(NoCompareCriteria, mlfb);
					CompareItems.First(compareItem => compareItem.CompareItem.Mlfb == mlfb).IsValidToCompare = false;
					break;
				case ComparisonStatus.Ok:
					CompareItems.First(compareItem => compareItem.CompareItem.Mlfb == mlfb).IsValidToCompare = true;
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}

	protected IEnumerable<PropertyViewModel> LoadPropertyValues(BaseArticleCompareItemViewModel article,
		IEnumerable<ICompareTreeRow> rowsWithProperties)
	{
		// Because this is an iterator, the null check runs only when enumeration starts, not at
		// the call.
		ArgumentNullException.ThrowIfNull(article);
		// Each row must hold a value for this article, or First throws. Null values are skipped,
		// so an article can end up with fewer properties than there are rows.
		foreach (ICompareTreeRow compareTreeRow in rowsWithProperties)
		{
			(string _, var rowValueWithUnit) = compareTreeRow.RowValues.First(rowValue => rowValue.Mlfb == article.ArticleNumber);

			if (!rowValueWithUnit.IsNull)
			{
				yield return new PropertyViewModel(compareTreeRow.Id, rowValueWithUnit);
			}
		}
	}

	private void SetInvalidCompareInfo(string textId, string mlfb)
	{
		InfoText = _textProvider.GetText(textId);
		CompareItems.OfType<BaseArticleCompareItemViewModel>()
			.First(compareItem => compareItem.CompareItem.Mlfb == mlfb).IsValidToCompare = false;
	}

	private void LoadCompare()
	{
		ValidateComparison(CompareTable);
		List<BaseArticleCompareItemViewModel> compareArticles = CompareItems.OfType<BaseArticleCompareItemViewModel>().ToList();
		IEnumerable<PropertyViewModel> compareProperties = LoadCompareProperties(CompareTable.CompareTree);
		CompareProperties.AddRange(compareProperties);

		List<ICompareTreeRow> flattenedTreeWithValues = CompareTable.CompareTree.DepthFlatten(row => row.ChildrenRows)
			.Where(row => row.RowValues.Any()).ToList();

		// Articles that ValidateComparison marked invalid get no property values.
		foreach (BaseArticleCompareItemViewModel? article in compareArticles.Where(article => article.IsValidToCompare))
		{
			article.Properties.AddRange(LoadPropertyValues(article, flattenedTreeWithValues));
		}
	}

	protected IEnumerable<PropertyViewModel> LoadCompareProperties(IEnumerable<ICompareTreeRow> compareTreeStructure)
	{
		return compareTreeStructure.Select(compareTreeElement => CreatePropertyViewModel(compareTreeElement));
	}

	private static PropertyViewModel CreatePropertyViewModel(
		ICompareTreeRow compareTreeRow, PropertyViewModel? parentViewModel = null, int indentation = 0)
	{
		var viewModel = new PropertyViewModel(
			compareTreeRow, indentation)
		{
			NumericRangeItemKeys = compareTreeRow.NumericRangeItems
		};
		// Children attach themselves to their parent here, so the return value matters only for
		// top-level rows. Example: a root at indentation 0 gives its child 1 and its grandchild 2.
		parentViewModel?.Properties.Add(viewModel);

		if (!compareTreeRow.ChildrenRows.Any())
		{
			return viewModel;
		}

		foreach (ICompareTreeRow? childViewModel in compareTreeRow.ChildrenRows)
		{
			CreatePropertyViewModel(childViewModel, viewModel, viewModel.Indentation + 1);
		}

		return viewModel;
	}

	private void FinishLoading()
	{
		// HasTop20 has no change notification of its own, so it is raised explicitly. Header-type
		// rows don't count.
		HasTop20 = CompareProperties.BreadthFlatten(item => item.Properties).Any(item => item.IsTop20 && !item.IsHeaderType);
		RaisePropertyChanged(nameof(HasTop20));
		IsLoading = false;
		RaisePropertyChanged(nameof(InfoText));
	}
}
