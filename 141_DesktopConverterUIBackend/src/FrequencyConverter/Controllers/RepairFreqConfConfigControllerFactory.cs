/*
 * Creates one repair controller per axis, giving each the same database adapter and update-article
 * controller factory it received at construction. It serves both the frequency-converter repair
 * factory interface and the general one.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.Common.Controllers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.Controllers;

public class RepairFreqConfConfigControllerFactory : IRepairFreqConfConfigControllerFactory, IRepairConfigControllerFactory
{
    public IDBAdapterForSysConstr DbAdapterForSysConstr { get; }
    public INewUpdateConverterArticleControllerFactory NewUpdateConverterArticleControllerFactory { get; }

    public RepairFreqConfConfigControllerFactory(IDBAdapterForSysConstr dbAdapterForSysConstr,
        INewUpdateConverterArticleControllerFactory newUpdateConverterArticleControllerFactory)
    {
        DbAdapterForSysConstr = dbAdapterForSysConstr;
        NewUpdateConverterArticleControllerFactory = newUpdateConverterArticleControllerFactory;
    }
    public IRepairConfigController Create(IAxis axis)
    {
        // A new instance is made on each call, so a UseSuccessorProductInfo value set on one
        // controller does not carry over to another.
        return new RepairFreqConfConfigController(DbAdapterForSysConstr, NewUpdateConverterArticleControllerFactory, axis);
    }
}
