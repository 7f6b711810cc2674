/*
 * Decides which catalog items may be offered as IO-Link devices for one master article. The
 * constructors precompute, from the master and the Mlfbs already chosen, the remaining address
 * space, whether another reader may be added and a required Mlfb prefix. FilterPredicate then
 * applies these to each item. Non-article items always pass. An article must be a module, respect
 * the reader limit and the prefix, fit the master if it is a reader, and fit the remaining address
 * space. Some items that pass are shown disabled rather than hidden.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.Ident;
using Cyravex.Shared.Units;

namespace Cyravex.Business.SelectionTool.Specific.IoLink;

public class IoLinkDeviceCatalogFilter
{
    private readonly ValueWithUnit _availableAddressSpace;
    private readonly bool _canChooseReaders; 
    private readonly IProductService _productService;
    private readonly string _startMlfb;
    private readonly IdentData _identData;
    private readonly Article _communicationModule;
    
    public IoLinkDeviceCatalogFilter(IProductService productService, Article master, IEnumerable<string> otherMlfbs)
    {
        _productService = productService;
        var otherMlfbsList = otherMlfbs.ToList();
        _availableAddressSpace = GetAvailableAddressSpace(master, otherMlfbsList);
        _communicationModule = master;
        var maxReaderCount = _productService.GetArticlePropertyValue(master.Mlfb, "MaxReaderCount");
        // Counts the readers among the chosen Mlfbs. Readers stay selectable only while this count
        // is below the master's MaxReaderCount; for example, a maximum of 2 with 2 already chosen
        // blocks further readers.
        var currentReaderCount = otherMlfbsList.Count(IsReader).As(Unit.Number);

        _canChooseReaders = maxReaderCount > currentReaderCount;

        // An empty prefix lets every Mlfb pass the StartsWith check; only the four-argument
        // constructor narrows it.
        _startMlfb = string.Empty;
        _identData = new IdentData(productService); 
    }

    public IoLinkDeviceCatalogFilter(IProductService productService, Article master, IEnumerable<string> otherMlfbs, string firstSlotMlfb)
        : this(productService, master, otherMlfbs)
    {
        // A compact starter in the first slot limits the choice to 3RA6 Mlfbs; any other
        // first-slot article limits it to 3RA27.
        if (IsCompactStarter(productService, firstSlotMlfb))
        {
            _startMlfb = "3RA6";
        }
        else
        {
            _startMlfb = "3RA27";
        }
    }

    public Predicate<CatalogItem> FilterPredicate => FilterMlfb;

    private bool FilterMlfb(CatalogItem item)
    {
        // Eigentlich sollten immer Model und Mlfb gesetzt sein.
        // dennoch müssen Sonderfälle wie Kataloge oder Textknoten berücksichtigt werden.
        if (!item.IsArticle)
        {
            return true;
        }

        // Dieses Item soll nicht angezeigt werden, da kein Modul.
        if (!IsModule(item.Mlfb))
        {
            return false;
        }

        var isReader = IsReader(item.Mlfb);

        // Keine Leser erneut auswählen, wenn max.Leserzahl erreicht wurde.
        if (!_canChooseReaders && isReader)
        {
            return false;
        }

        if (!item.Mlfb.StartsWith(_startMlfb, StringComparison.InvariantCulture))
        {
            return false;
        }

        // Alle Leser finden, die für die zugewählten Stationsmodule in Frage kommen.
        if (isReader && !_identData.GetCommunicationModuleMlfbs(item.Mlfb).Contains(_communicationModule.Mlfb))
        {
            return false;
        }

        // Items that need more address space than remains are hidden.
        if (_availableAddressSpace < IoLinkBusinessHelper.GetAddressSpace(_productService, item.Mlfb))
        {
            return false;
        }

        // Reached only by items that pass every check above.
        DisableNonSuitableItems(item);
        return true;
    }

    private void DisableNonSuitableItems(CatalogItem item)
    {
        // Only these two communication modules disable items. For them, the five listed Mlfbs stay
        // visible but are marked disabled with a text id.
        if (_communicationModule.Mlfb is not ("6ES7148-6JA00-0AB0" or "6ES7138-4GA50-0AB0"))
        {
            return;
        }

        if (item.Mlfb is "6ES7141-5BF00-0BL0" or "6ES7141-5AH00-0BL0" or "6ES7142-5AF00-0BL0" or "6ES7143-5BF00-0BL0" or "6ES7143-5AH00-0BL0")
        {
            item.IsEnabled = false;
            item.IsEnabledTextId = "CatalogDisabled.ET_200AL.IoLinkDisabledText";
        }
    }

    private ValueWithUnit GetAvailableAddressSpace(Article master, IEnumerable<string> otherMlfbs)
    {
        return IoLinkBusinessHelper.GetAvailableAddressSpace(_productService, master, otherMlfbs);
    }

    private static bool IsCompactStarter(IProductService productService, string mlfb)
    {
        return productService.IsMemberOfArticleGroup(mlfb, "DalrilinCompactStarter");
    }

    private bool IsModule(string mlfb)
    {
        return _productService.GetArticleType(mlfb) == "M";
    }

    private bool IsReader(string mlfb)
    {
        return IoLinkBusinessHelper.IsReader(_productService, mlfb);
    }
}
