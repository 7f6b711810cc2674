/*
 * When the "PsuAssistant" trigger fires, this action copies values stored on the current device
 * back into the user-selection graph. It restores the selected power supply article number, the
 * concurrency factor, the load current reserve and the plugged redundancy modules. Execute does
 * nothing when Dc24VoltNetworkHelper reports the device as an unspecified power supply. Each
 * restore step finds its option in the model through StructureHelper and leaves the model
 * unchanged when that option is absent.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Business.App;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions;

internal class RestoreUserSelectionFromDevice : TriggeredAction
{
    private readonly IApplicationMode _applicationMode;
    private readonly bool _isUnspecifiedPowerSupply;

    public RestoreUserSelectionFromDevice(ServiceWrapper serviceWrapper, IApplicationMode applicationMode)
        : base(serviceWrapper)
    {
        _applicationMode = applicationMode;
        // This is evaluated once, against the device current at construction. A later change of
        // that device is not re-checked by Execute.
        _isUnspecifiedPowerSupply = Dc24VoltNetworkHelper.IsUnspecifiedPowerSupply(ServiceWrapper.CurrentDevice);
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "PsuAssistant";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        if (_isUnspecifiedPowerSupply)
        {
            return;
        }

        RestoreSelectedPowerSupply(model);
        RestoreConcurrency(model);
        RestoreReserve(model);
        RestoreRedundancy(model);
    }

    private void RestoreRedundancy(IGraph model)
    {
        var pluggedArticles = ServiceWrapper.CurrentDevice.GetArticlesAllWithOrderOnly<Accessory>(ServiceWrapper.GlobalSolutionGraph).Where(Dc24VoltNetworkHelper.IsRedundancyModule).ToList();
        var option = StructureHelper.GetRedundancyArticleOption(model);
        // Redundancy is left alone in three cases: the model has no redundancy option, no
        // redundancy module is plugged, or the application runs as a WPF application.
        if (option == null || pluggedArticles.Count == 0 || _applicationMode.IsWpfApplication)
        {
            return;
        }

        // Only the first module's article number and name are copied, while Count records how many
        // modules were found. For example, two identical modules give Count 2.
        var article = pluggedArticles.First();
        option.Mlfb = article.Mlfb;
        option.ArticleText = article.Name;
        option.Count = pluggedArticles.Count;
    }

    private string GetPowerSupplyMlfb()
    {
        var powerSupply = Dc24VoltNetworkHelper.GetPowerSupplyArticle(ServiceWrapper.CurrentDevice, ServiceWrapper.GlobalSolutionGraph);
        return powerSupply.Mlfb;
    }

    private object GetPropertyFromDevice(string propertyName)
    {
        return ServiceWrapper.CurrentDevice.GetProperty(propertyName);
    }

    private void RestoreConcurrency(IGraph model)
    {
        var option = StructureHelper.GetConcurrencyFactorOption(model);
        if (null != option)
        {
            // The option value is "ConcurrencyFactor." followed by the device property's text, so
            // a property reading X gives "ConcurrencyFactor.X". A null property gives just
            // "ConcurrencyFactor.", because interpolating null inserts nothing.
            option.Value = $"ConcurrencyFactor.{GetPropertyFromDevice("Dc24VoltConcurrencyFactor")}";
        }
    }

    private void RestoreReserve(IGraph model)
    {
        var option = StructureHelper.GetReserveOption(model);
        var property = GetPropertyFromDevice("LoadCurrentReserve");

        if (option != null)
        {
            // Only a string-typed property is restored; any other type, or null, leaves the option
            // unchanged. Invariant culture makes "2.5" read as 2.5 on every locale, and
            // non-numeric text makes double.Parse throw.
            if (property is string stringValue)
            {
                option.Value = double.Parse(stringValue, CultureInfo.InvariantCulture);
            }
        }
    }

    private void RestoreSelectedPowerSupply(IGraph model)
    {
        var option = StructureHelper.GetSelectedPowerSupplyOption(model);
        if (null != option)
        {
            option.Value = GetPowerSupplyMlfb();
        }
    }
}
