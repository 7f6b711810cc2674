/*
 * A string view model that displays the price of one article. It registers itself with the price
 * service on construction and unregisters on Dispose. ShowPrice sets the displayed Value, and Mlfb
 * identifies the article through the option's ForArticle.
 */
using Cyravex.Base.SelectionEngine.Options.Article;
using Cyravex.Base.SelectionEngine.Wpf.Services;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel;
using Cyravex.SelectionEngine.Core.Configuration.Options.ViewModel.Specific;

namespace Cyravex.Base.SelectionEngine.Wpf.ViewModel.Tst.Article;

public class PriceOptionViewModel :
    StringOptionViewModel, IPricePresenter
{
    private readonly IOptionPriceService _optionPriceService;
    private readonly PriceOption _priceOption;

    public PriceOptionViewModel(PriceOption priceOption, IOptionPriceService optionPriceService)
        : base(priceOption)
    {
        _priceOption = priceOption;
        _optionPriceService = optionPriceService;
        // After registration the service holds a reference to this instance until Dispose
        // unregisters it.
        _optionPriceService.Register(this);
    }

    //Needed for decoration
    public PriceOptionViewModel()
    {
    }

    public override void Dispose()
    {
        base.Dispose();
        _optionPriceService.Unregister(this);
    }

    /// <summary>
    /// Mlfb is read live from the option's article on every access, not cached.
    /// </summary>
    public string Mlfb => _priceOption.ForArticle.Mlfb;

    public void ShowPrice(string priceToShow)
    {
        Value = priceToShow;
    }
}
