/*
 * Creates and edits "OtherDevice" devices that carry one article flagged as the safety article
 * through a boolean property, and reads that flag back. There are two creation paths, one through
 * the solution graph's device factory service and one through a plugin device factory. Both add
 * the dummy article, add the given order number as a flagged article and mark the device with the
 * VdmaDevice property. MakeSafetyDevice later moves the flag between a real article and the dummy.
 * Register hooks a plugin into the safety evaluation locator through a wrapper that converts
 * between model and read-only devices by id.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.OtherDeviceConfigurator;
using IDeviceFactory = Cyravex.Plugin.IDeviceFactory;
using DeviceType = Cyravex.Plugin.DeviceType;

using System.ComponentModel;

public class OtherDeviceAdapter : IOtherDeviceAdapter
{
    public const string SafetyArticlePropertyKey = "SafetyArticle";
    internal const string VdmaDevice = "VdmaDevice";
    private const string OtherTextId = "OtherArticleTextId";

    public static IReadOnlyDevice CreateDevice(IGroup target, string mlfb, IResolver resolver, INameService nameService)
    {
        var name = nameService.CreateName(target, mlfb);
        var deviceFactoryService = resolver.Resolve<IDeviceFactoryService>();
        var graph = resolver.Resolve<ISolutionGraph>();
        var project = graph.GetIdentifiable<Project>(target.Id);
        var deviceFactory = deviceFactoryService.GetFactory("OtherDevice", graph);
        var newDevice = deviceFactory.CreateDevice(project, name);
        deviceFactory.AddArticle("TST_0000028");
        deviceFactory.AddArticle(mlfb)
            .AddProperty(SafetyArticlePropertyKey, bool.TrueString);
        newDevice.AddProperty(VdmaDevice, bool.TrueString);
        // The read-only device is found again under the target group by the new device's id; First
        // throws if the group does not list it.
        return target
            .GetDevices()
            .First(d => d.Id == newDevice.Id);
    }

    public static IArticle CreateArticle(IGroup target, string mlfb, INameService nameService, IDeviceFactory factory)
    {
        var name = nameService.CreateName(target, mlfb);
        var newDevice = factory.CreateDevice(DeviceType.OtherDevice, name, target);
        newDevice.CreateArticle("TST_0000028");
        var result = newDevice.CreateArticle(mlfb);
        result.SetProperty(SafetyArticlePropertyKey, bool.TrueString);
        newDevice.SetProperty(VdmaDevice, bool.TrueString);
        return result;
    }

    public IEnumerable<IReadOnlyArticle> GetSafetyArticles(IReadOnlyDevice device)
    {
        return device.GetAllArticles().Where(IsSafetyArticle);
    }

    public static IEnumerable<IArticle> GetSafetyArticles(IDevice device)
    {
        return device.GetAllArticles().Where(IsSafetyArticle);
    }

    public static string GetSafetyArticleText(IReadOnlyArticle safetyArticle, ITranslatorFactory translator)
    {
        // The dummy article gets the safety article text, a real one its order number, and a blank
        // or "-" order number the other text; the cloud text adapter maps these two ids to fixed
        // strings.
        if (IsDummyArticle(safetyArticle))
        {
            return translator.ForText("SafetyArticleTextId").Text;
        }

        return safetyArticle.Mlfb == "-" || string.IsNullOrEmpty(safetyArticle.Mlfb)
            ? translator.ForText(OtherTextId).Text
            : safetyArticle.Mlfb;
    }

    public static bool IsDummyArticle(IReadOnlyArticle article)
    {
        return string.Equals(article.Mlfb, "TST_0000028", StringComparison.OrdinalIgnoreCase);
    }

    public static bool IsOtherDevice(IReadOnlyDevice? device)
    {
        if (device == null)
        {
            return false;
        }

        return device.DeviceType.DeviceTypeId == "OtherDevice";
    }

    public static bool IsSafetyArticle(IReadOnlyArticle article)
    {
        return IsTrue(article.GetProperty(SafetyArticlePropertyKey));
    }

    private static bool IsTrue(string? propertyValue)
    {
        // Accepts "True" in any letter case; a null, empty or unparsable value counts as false.
        return bool.TryParse(propertyValue, out var isTrue) && isTrue;
    }


    public static bool IsVdmaDevice(IReadOnlyDevice device)
    {
        return IsTrue(device.GetProperty(VdmaDevice));
    }
    
    public static IArticle? MakeSafetyDevice(IDevice device, string orderNumber)
    {
        var articles = device.GetArticles().ToList();
        // An empty order number moves the flag back to the dummy. A real safety article is removed
        // from the device, and the dummy is flagged and returned, or null is returned if the
        // device has no dummy.
        if (string.IsNullOrEmpty(orderNumber))
        {
            var currentSafetyArticle = articles.Where(IsSafetyArticle).FirstOrDefault();
            if (currentSafetyArticle != null && !IsDummyArticle(currentSafetyArticle))
            {
                device.Remove(currentSafetyArticle);
            }

            var dummyArticle = articles.FirstOrDefault(IsDummyArticle);
            if (dummyArticle == null)
            {
                return null;
            }

            dummyArticle.SetProperty(SafetyArticlePropertyKey, bool.TrueString);
            return dummyArticle;
        }

        // The dummy must lose its flag before the lookup below; otherwise it would be found as the
        // safety article and renamed to the order number.
        articles.FirstOrDefault(IsDummyArticle)?.RemoveProperty(SafetyArticlePropertyKey);

        var safetyArticle = articles.Where(IsSafetyArticle).FirstOrDefault();
        // Example: a device holding only the flagged dummy, given order number "A1", ends with an
        // unflagged dummy plus a new flagged article "A1". An existing real safety article is
        // instead renamed in place.
        if (safetyArticle == null)
        {
            var article = device.CreateArticle(orderNumber);
            article.SetProperty(SafetyArticlePropertyKey, bool.TrueString);
            return article;
        }

        if (safetyArticle.Mlfb != orderNumber)
        {
            safetyArticle.Mlfb = orderNumber;
        }

        return safetyArticle;
    }

    public static void Register(IResolver resolver, IBackendServiceContainer backendServices, IOtherDevicePlugin plugin)
    {
        resolver.Resolve<ISafetyEvaluationPluginLocator>().Add(new SafetyEvaluationPlugin(plugin, resolver, backendServices));
    }
}

internal class SafetyEvaluationPlugin : ISafetyEvaluationPlugin
{
    private readonly IOtherDevicePlugin _plugin;
    private readonly IResolver _resolver;
    private readonly IBackendServiceContainer _backendServices;

    public SafetyEvaluationPlugin(IOtherDevicePlugin plugin, IResolver resolver, IBackendServiceContainer backendServices)
    {
        _resolver = resolver;
        _backendServices = backendServices;
        _plugin = plugin;
    }

    private IReadOnlyDevice Map(Device device)
    {
        return _backendServices.Graph.GetDevice(device.Id);
    }

    public IEnumerable<Article> ConfiguredArticles(Device device)
    {
        // Maps each article the plugin reports back to the model article with the same id,
        // resolving the solution graph again for every element.
        return _plugin.ConfiguredArticles(Map(device)).Select(a => _resolver.Resolve<ISolutionGraph>().GetIdentifiable<Article>(a.Id));
    }

    public void Hide(INotifyPropertyChanged content)
    {
        _plugin.Hide(content);
    }

    public INotifyPropertyChanged ShowSummary(Device device)
    {
        return _plugin.ShowSummary(Map(device));
    }

    public INotifyPropertyChanged ShowDetails(Device device)
    {
        return _plugin.ShowDetails(Map(device));
    }

    public bool IsExpanded(Device device)
    {
        return _plugin.IsExpanded(Map(device));
    }
}
