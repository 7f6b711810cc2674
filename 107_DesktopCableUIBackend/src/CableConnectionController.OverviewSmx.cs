/*
 * Passes SMX-related overview values straight through from the cached PersistedCableSelection, so
 * they change only after UpdatePersistedConnectionProperties runs.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Desktop.Cable.UI.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainModel.Connections;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Commons.NumericValue;

namespace Desktop.Cable.UI.Backend;

public partial class CableConnectionController
{
    #region Properties

    public bool HasSmxDqPart => PersistedCableSelection.HasSmxDqPart;

    public string SmxText => PersistedCableSelection.SmxText;

    /// <summary>
    /// Reads the selection's HasSme flag as the cabinet-wall side.
    /// </summary>
    public bool CabinetWallIsOnDqSide => PersistedCableSelection.HasSme;

    public CableOverviewSmxVariant CableOverviewSmxVariant => PersistedCableSelection.CableOverviewSmxVariant;

    #endregion Properties
}
