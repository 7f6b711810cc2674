/*
 * Rebuilds the choices for the system option whenever the reader explosion-zone option changes. It
 * collects each distinct reader article number from the transponder and reader pairs. When the
 * ex-zone option is true, it keeps only readers whose ExZone property is true. It then maps the
 * readers' article groups to system names and offers those on the system option, which is made
 * visible.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Collections;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions;

internal class SetReaderSystems : IdentTriggeredActionBase
{
    public override IEnumerable<string> Triggers { get; } = "ReaderExplosionZone".Yield();

    public SetReaderSystems(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer)
    {
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var readers = ServiceWrapper.GetTransponderReaderTuples().Select(t => t.ReaderMlfb).Distinct();
        var filteredReaders = FilterByReaderExZone(model, readers);
        var systemOption = model.GetSystemOption();
        SetAvailableValuesAndTrySelectValue(systemOption, GetSystems(filteredReaders));
        systemOption.Visible = true;
    }

    private IEnumerable<string> FilterByReaderExZone(IGraph model, IEnumerable<string> readers)
    {
        // If the ex-zone option is false or unset, every reader passes through unfiltered.
        return model.GetReaderExZoneOption().ValueIsEqualTo(true)
            ? readers.Where(t => ServiceWrapper.GetBoolPropertyValue(t, "ExZone"))
            : readers;
    }

    private IEnumerable<string> GetSystems(IEnumerable<string> readers)
    {
        // Group names from all readers are merged into one set, so each mapping lookup below is a
        // set membership test.
        var groups = readers.SelectMany(r => ServiceWrapper.ProductService.GetArticleGroupNames(r)).Distinct().ToHashSet();

        // Systems are yielded in the mapping's order, not in reader order.
        foreach (var mapping in DatabaseMappings.SystemToArticleGroupMapping)
        {
            if(groups.Contains(mapping.Value))
                yield return mapping.Key;
        }
    }
}
