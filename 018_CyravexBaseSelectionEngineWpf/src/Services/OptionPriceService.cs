// IPricePresenter, IOptionPriceService, OptionPriceService: the price view models of a selection's articles register
// here and get their prices from the commercial service (missing from the first commit).
using Cyravex.Base.SelectionTool.Globalization;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;

namespace Cyravex.Base.SelectionEngine.Wpf.Services;

/// <summary>Shows the price of the article with the given order number.</summary>
public interface IPricePresenter
{
    string Mlfb { get; }

    void ShowPrice(string priceToShow);
}

public interface IOptionPriceService
{
    void Register(IPricePresenter presenter);

    void Unregister(IPricePresenter presenter);

    void LoadPricesFor(IEnumerable<IPricePresenter> presenters);
}

/// <summary>
/// Loads prices for registered presenters; non-members of the shop get empty prices. While presenters are registered,
/// a change of the shop connection loads their prices again.
/// </summary>
public class OptionPriceService : IOptionPriceService
{
    private const string PriceNotFound = "Order.MasterView.PriceNotFound";

    private readonly ICommercialService _commercialService;
    private readonly ITextProvider<string> _textProvider;
    private readonly List<IPricePresenter> _presenters = new();

    public OptionPriceService(ICommercialService commercialService, ITextProvider<string> textProvider)
    {
        _commercialService = commercialService;
        _textProvider = textProvider;
    }

    public void Register(IPricePresenter presenter)
    {
        if (presenter == null || _presenters.Contains(presenter)) return;
        if (_presenters.Count == 0) _commercialService.MallConnectionChanged += OnMallConnectionChanged;
        _presenters.Add(presenter);
    }

    public void Unregister(IPricePresenter presenter)
    {
        if (!_presenters.Remove(presenter)) return;
        if (_presenters.Count == 0) _commercialService.MallConnectionChanged -= OnMallConnectionChanged;
    }

    public void LoadPricesFor(IEnumerable<IPricePresenter> presenters)
    {
        var toPrice = presenters.Where(presenter => !string.IsNullOrEmpty(presenter?.Mlfb)).ToList();
        if (!_commercialService.IsMember())
        {
            foreach (var presenter in toPrice) presenter.ShowPrice(string.Empty);
            return;
        }

        if (toPrice.Count == 0) return;
        _commercialService.GetCommercialDataAsync(toPrice.Select(presenter => presenter.Mlfb).Distinct().ToList(),
            commercialData => ShowPrices(commercialData, toPrice));
    }

    private void ShowPrices(IEnumerable<CommercialData> commercialData, IEnumerable<IPricePresenter> presenters)
    {
        var dataList = commercialData?.ToList() ?? new List<CommercialData>();
        foreach (var presenter in presenters)
        {
            var data = dataList.FirstOrDefault(entry => entry.Mlfb == presenter.Mlfb);
            presenter.ShowPrice(data is { PriceFound: true }
                ? CurrencyHelper.GetDisplayedPrize(data.Currency, data.GetPrice(1))
                : _textProvider.GetText(PriceNotFound));
        }
    }

    private void OnMallConnectionChanged() => LoadPricesFor(_presenters.ToList());
}
