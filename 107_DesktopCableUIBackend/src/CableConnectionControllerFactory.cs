/*
 * Builds one cable connection controller per axis and cable pair. It combines per-call arguments
 * with services injected once into the factory. The command and info providers are created fresh
 * from the axis on each call, while the database adapter and feature toggle state are the same
 * instances for every controller this factory produces.
 */
using Desktop.Cable.UI.Backend.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainServices.Interfaces.Database;


namespace Desktop.Cable.UI.Backend;

public class CableConnectionControllerFactory : ICableConnectionControllerFactory
{
    public IDqConnectionCommandProviderFactory DqConnectionCommandProviderFactory { get; }
    public IDqConnectionInfoProviderFactory DqConnectionInfoProviderFactory { get; }
    public IDBAdapterForSysConstr DbAdapterForSysConstr { get; }
    public IFeatureToggleState FeatureToggleState { get; }

    public CableConnectionControllerFactory(IDqConnectionCommandProviderFactory dqConnectionCommandProviderFactory, IDqConnectionInfoProviderFactory dqConnectionInfoProviderFactory,
        IDBAdapterForSysConstr dbAdapterForSysConstr, IFeatureToggleState featureToggleState)
    {
        DqConnectionCommandProviderFactory = dqConnectionCommandProviderFactory;
        DqConnectionInfoProviderFactory = dqConnectionInfoProviderFactory;
        DbAdapterForSysConstr = dbAdapterForSysConstr;
        FeatureToggleState = featureToggleState;
    }

    /// <summary>
    /// Checks cable before axis, so when both are null the error names the cable. Then it asks both
    /// provider factories for axis-specific providers and passes everything to the new controller.
    /// </summary>
    public ICableConnectionController Create(IAxis axis, ICable cable, ICableConnectionPersistedDataProvider cableConnectionPersistedDataProvider)
    {
        Precondition.IsNotNull(cable, nameof(cable));
        Precondition.IsNotNull(axis, nameof(axis));
        return new CableConnectionController(axis, cable, cableConnectionPersistedDataProvider, DqConnectionCommandProviderFactory.Create(axis), 
            DqConnectionInfoProviderFactory.Create(axis), DbAdapterForSysConstr, FeatureToggleState);
    }
}
