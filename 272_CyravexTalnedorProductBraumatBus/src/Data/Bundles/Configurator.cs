/*
 * Builds the PCU catalog for one area from the bundles in two embedded JSON resources, and finds
 * the creator that builds a bundle's devices from its MLFB. Bundles that do not support the area's
 * server kind, or that have no devices, are left out. The rest are grouped under a localization
 * key derived from the type of their first device.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles.DeviceCreators;
using Cyravex.Talnedor.Product.Braumat.Business.Localization;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Newtonsoft.Json;

namespace Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles;

internal class Configurator : CatalogConfigurator
{
    private const string BundlesFilePath = "Cyravex.Talnedor.Product.Braumat.Business.Data.Bundles.Bundles.json";

    private const string AllInOneBundlesFilePath =
        "Cyravex.Talnedor.Product.Braumat.Business.Data.AllInOneBundles.json";

    private readonly List<Bundle> _bundles;
    private readonly ILocalizationService _localizationService;
    private readonly AreaModel _area;
    private readonly int _editCount;
    private readonly IValuesCalculator _calculator;

    public Configurator(ILocalizationService localizationService, AreaModel area, int editCount)
    {
        _localizationService = localizationService;
        _area = area;
        _editCount = editCount;

        // Must be assigned before ReadBundles runs, because every Bundle receives this calculator;
        // a readonly field still unassigned would be null.
        _calculator = new BundlesCalculator(area);

        _bundles = ReadBundles(BundlesFilePath).ToList();
        // Entries from the all-in-one resource come after the others, so for a duplicate MLFB
        // FindCreator returns the first one read.
        _bundles.AddRange(ReadBundles(AllInOneBundlesFilePath));
    }

    public MasterBundleCreator? FindCreator(string bundleId, IResolver resolver)
    {
        // Returns null when no bundle has this MLFB; otherwise a new creator for that bundle's
        // definition.
        var bundle = _bundles.FirstOrDefault(b => b.BundleMlfb == bundleId);

        if (bundle is null)
            return null;

        var definition = bundle.Definition;
        return new MasterBundleCreator(resolver, definition);
    }

    private IEnumerable<KeyValuePair<string, IEnumerable<Bundle>>> GetBundleGroups()
    {
        var bundleCatalogs = new List<KeyValuePair<string, Bundle>>();

        foreach (var bundle in _bundles)
        {
            if (!bundle.Definition.ServerKinds.Contains(_area.InfrastructureModel.ServerKind))
                continue;

            var devices = bundle.Definition?.Devices;

            if (devices is null || !devices.Any())
                continue;

            var device = devices.First();
            // E.g. a bundle whose first device is of type S7_1500 lands under
            // "Braumat.Configure.Pcus.S7_1500", which Group later uses as its localization key for
            // the title.
            var catalogKey = $"Braumat.Configure.Pcus.{device.DeviceType}";

            bundleCatalogs.Add(new KeyValuePair<string, Bundle>(catalogKey, bundle));
        }

        // GroupBy keeps the order in which each key first appears, so the groups follow the bundle
        // order.
        var bundleGroups = bundleCatalogs.GroupBy(b => b.Key);

        foreach (var bundleGroup in bundleGroups)
            yield return new KeyValuePair<string, IEnumerable<Bundle>>(
                bundleGroup.Key,
                bundleGroup.Select(b => b.Value));
    }

    public override IEnumerable<Catalog> GetItems()
    {
        var bundleGroups = GetBundleGroups();

        foreach (var group in bundleGroups)
        {
            var children = group.Value;
            // Passing the Bundle sequence as Catalog children relies on Bundle being a Catalog.
            yield return new Group(children, group.Key, _localizationService);
        }
    }

    public override string? GetSubTitle(CultureInfo cultureInfo)
    {
        return null;
    }

    public override string GetTitle(CultureInfo cultureInfo)
    {
        return _localizationService.GetProgramText("Braumat.Configure.Pcus.Title").Text;
    }

    private IEnumerable<Bundle> ReadBundles(string filePath)
    {
        // A missing resource gives a null stream, and the StreamReader constructor then throws.
        using var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(filePath);
        using var reader = new StreamReader(stream!);

        var bundles = JsonConvert.DeserializeObject<Dictionary<string, BundleDefinition>>(reader.ReadToEnd());

        foreach (var bundle in bundles!)
        {
            // The dictionary key from the JSON is copied into the definition, because the
            // definitions do not carry their own ID.
            bundle.Value.BundleId = bundle.Key;
            yield return new Bundle(bundle.Value, _calculator, _editCount);
        }
    }
}
