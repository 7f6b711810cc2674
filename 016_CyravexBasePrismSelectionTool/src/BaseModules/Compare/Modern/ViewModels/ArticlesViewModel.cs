/*
 * Shows the meta-info articles side by side, adding per-article prices from the commercial service
 * to the technical comparison. Building the grid clears both lists, creates one article view model
 * per compare item, fetches the technical table for their Mlfb values, requests prices and starts
 * the background property load. On each mall connection change, prices are reset and requested
 * again, and a callback matches the results to articles by number.
 */
using System.Collections;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.Service;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels.Details;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Modern.ViewModels;

internal sealed class ArticlesViewModel : CompareGridForArticlesBaseViewModel
{
	private readonly ICommercialService _commercialService;
	private readonly ITechnicalCompareService _technicalCompareService;

	public ArticlesViewModel(
		CompareMetaInfos metaInfos,
		ITextProvider<string> textProvider,
		ICommercialService commercialService,
		IDialogService dialogService,
		IPopupService popupService,
		ITechnicalCompareService technicalCompareService) : base(metaInfos, textProvider, dialogService, popupService, technicalCompareService)
	{
		_commercialService = commercialService;
		_technicalCompareService = technicalCompareService;
		// Through this event the service holds a reference to this view model until Dispose
		// unsubscribes.
		_commercialService.MallConnectionChanged += OnMallConnectionChanged;
		DefineCompareItems();
	}

	protected override void DefineCompareItems()
	{
		IsLoading = true;
		CompareItems.Clear();
		CompareProperties.Clear();
		CompareItems.AddRange(MetaInfos.CompareItems.Select(item => new ArticleViewModel(item)));
		CompareTable = _technicalCompareService.GetTechnicalCompareTable(MetaInfos.CompareItems.Select(compareItem => compareItem.Mlfb).ToList());
		OnMallConnectionChanged();
		_ = LoadArticlesAsync();
	}

	public override void Dispose()
	{
		_commercialService.MallConnectionChanged -= OnMallConnectionChanged;
		base.Dispose();
	}

	private void OnCommercialCallBack(IEnumerable<CommercialData> commercialData)
	{
		foreach (CommercialData dataItem in commercialData)
		{
			// Data for an unknown number is ignored, and when numbers repeat, only the first
			// matching article is updated.
			ArticleViewModel? articleViewModel = CompareItems.Cast<ArticleViewModel>()
				.FirstOrDefault(item => item.ArticleNumber == dataItem.Mlfb);
			articleViewModel?.UpdateSinglePrice(dataItem);
		}

		RaisePropertyChanged(nameof(CompareItems));
	}

	private void OnMallConnectionChanged()
	{
		// Prices are cleared first so that values from the previous connection don't stay visible
		// until the callback delivers new ones.
		CompareItems.Cast<ArticleViewModel>().ForEach(item => item.UpdateSinglePrice(null));
		_commercialService.GetCommercialDataAsync(CompareItems.Cast<ArticleViewModel>().Select(item => item.ArticleNumber),
			OnCommercialCallBack);
	}

	protected override void UpdateCompare()
	{
		ValidateComparison(CompareTable);
	}
}
