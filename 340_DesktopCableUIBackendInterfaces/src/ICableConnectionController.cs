// Interface of the cable UI backend (missing from the tree): the members of its implementation in 107 that callers use.
using Desktop.Cable.Infrastructure.Globalization;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Cable.UI.Common;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.DomainModel;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel.ConnectionSelection;
using Shared.Cable.DomainModel.Connections;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Motor.ApplicationServices.Common;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System;

namespace Desktop.Cable.UI.Backend.Interfaces;

/// <summary>
/// Controller behind one cable connection of an axis. It exposes flags, texts, cable infos and
/// validation results for reading, plus a few commands, and inherits the rest of its contract from
/// IController. ICableConnectionControllerFactory.Create builds it from an axis, a cable and a
/// persisted-data provider.
/// </summary>
public interface ICableConnectionController : IController
{
    /// <summary>
    /// The Dq getters below mirror, one for one, the IDqConnectionCommandProvider and
    /// IDqConnectionInfoProvider methods of the same names. Unlike those methods, they take no
    /// dqEndpointId parameter.
    /// </summary>
    bool HasSmxDqPart { get; }
    string SmxText { get; }
    bool CabinetWallIsOnDqSide { get; }
    CableOverviewSmxVariant CableOverviewSmxVariant { get; }
    bool HasDqConnectionPart { get; }
    bool IsSingleAxisConverterWithDqTopology { get; }
    string SingleAxisConverterWithDqTopologyId { get; }
    bool DqConnectionProviderAvailable { get; }
    /// <summary>
    /// The Dq commands return void. A caller learns their effect by reading DqConnectionDoesExist,
    /// DqExtensionCount and the other Dq properties again, not from a return value.
    /// </summary>
    void DqAddConnection();
    void DqEditConnection();
    void DqRemoveConnection();
    bool DqConnectionDoesExist { get; }
    bool DqConnectionHasAnyCable { get; }
    /// <summary>
    /// DqExtensionCount is an open int, but extension getters exist only for a first, second and
    /// third extension. At most three extensions can be read through this interface.
    /// </summary>
    int DqExtensionCount { get; }
    bool DqAddMountingComponents { get; }
    ValidationResult DqCableValidationResult { get; }
    /// <summary>
    /// Lengths are bare doubles with no unit type, so the unit is a convention between controller
    /// and caller. Each cable position pairs a length getter with an IsTrailable getter, in the
    /// order basic, then first to third extension.
    /// </summary>
    double DqGetBasicCableLength();
    bool DqGetBasicCableIsTrailable();
    double DqGetFirstExtensionCableLength();
    bool DqGetFirstExtensionCableIsTrailable();
    double DqGetSecondExtensionCableLength();
    bool DqGetSecondExtensionCableIsTrailable();
    double DqGetThirdExtensionCableLength();
    bool DqGetThirdExtensionCableIsTrailable();
    /// <summary>
    /// Axis has the type IReadOnlyAxis, although the factory's Create receives a writable IAxis.
    /// Callers cannot change the axis through this property's type.
    /// </summary>
    IReadOnlyAxis Axis { get; }
    ICable Cable { get; }
    IDBAdapterForSysConstr DbAdapterForSysConstr { get; }
    bool IsConnectionSelected { get; }
    bool UseCustomCable { get; }
    bool HasCabinetWall { get; }
    bool AddMountingComponents { get; }
    /// <summary>
    /// The three Is…CommandEnabled flags are get-only. A caller can check them before invoking a
    /// command, but only the controller sets them.
    /// </summary>
    bool IsAddConnectionCommandEnabled { get; }
    bool IsEditConnectionCommandEnabled { get; }
    bool IsRemoveConnectionCommandEnabled { get; }
    bool HasPowerCableSuccessorProduct { get; }
    bool HasSignalCableSuccessorProduct { get; }
    bool HasDirectMeasurementSystem1SuccessorProduct { get; }
    bool HasDirectMeasurementSystem2SuccessorProduct { get; }
    ValidationResult ValidationResult { get; }
    bool IsCableConnectionAvailable { get; }
    /// <summary>
    /// RemoveConnectionCommand and Update each take a CableConnectionType, even though
    /// CableConnectionType is also a property. The caller chooses the connection type for each
    /// call.
    /// </summary>
    void RemoveConnectionCommand(CableConnectionType cableConnectionType);
    void Update(CableConnectionType cableConnectionType, CableConnectionInfo cableConnectionInfo);
    CableConnectionType CableConnectionType { get; }
    SignalConnectionType SignalConnectionType { get; }
    bool HasOnlyCableTail { get; }
    bool HasCableTail { get; }
    /// <summary>
    /// The Get…Info members are properties despite their Get prefix, so they are read without
    /// parentheses.
    /// </summary>
    CableInfo GetCableTailInfo { get; }
    bool HasBasicCable { get; }
    CableInfo GetBasicCableInfo { get; }
    CableInfo GetFirstExtensionCableInfo { get; }
    CableInfo GetSecondExtensionCableInfo { get; }
    CableInfo GetThirdExtensionCableInfo { get; }
    /// <summary>
    /// The ? allows null. Callers must check CableConnectionInfo before they use it.
    /// </summary>
    CableConnectionInfo? CableConnectionInfo { get; }
}
