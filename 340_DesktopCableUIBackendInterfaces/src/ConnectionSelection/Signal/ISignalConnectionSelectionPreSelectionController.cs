// Interface of the cable UI backend (missing from the tree): the members of its implementation in 107 that callers use.
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Helpers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.ApplicationServices.SS_GetPossibleDmsEncoderTypes;
using Shared.Cable.ApplicationServices.SS_GetPossibleSignalConnectionVariants;
using Shared.Cable.DomainModel.ConnectionSelection;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Significance;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;

/// <summary>
/// Drives the pre-selection step for a signal connection. It reports and changes the chosen signal
/// connection type, encoder type, connector type, second Smx slot use and the two safety flags, and
/// lists the choices offered for several of them. It also gives the image ids for the motor and
/// converter devices and the cable connection type. The provider, motor info factory and
/// globalization object it works with are exposed as properties, and IDialogUpdateController ties
/// it into dialog updates.
/// </summary>
public interface ISignalConnectionSelectionPreSelectionController : IDialogUpdateController
{
    ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; }
    ISignalConnectionSettingsProvider SettingsProvider { get; }
    ISizerGlobalization Globalization { get; }
    /// <summary>
    /// Most selectable values come as a Get and Set pair with a list of choices beside them, such
    /// as GetAvailableEncoderTypes for the encoder. The signatures do not require a set value to be
    /// one of the listed choices.
    /// </summary>
    SignalConnectionType GetSelectedSignalConnectionType();
    void SetSelectedSignalConnectionType(SignalConnectionType value);
    List<SignalConnectionVariantInfo> GetAvailableConnectionVariants();
    string GetMotorDeviceImageId();
    string GetConverterDeviceImageId();
    void SetSelectedEncoderType(EncoderType value);
    EncoderType GetSelectedEncoderType();
    IEnumerable<EncoderType> GetAvailableEncoderTypes();
    CableConnectionType GetCableConnectionType();
    /// <summary>
    /// This bool flag sits beside the connector-type methods. Nothing in the signatures stops
    /// SetSelectedConnectorType from being called when the flag is false.
    /// </summary>
    bool GetConnectorTypeSelectionAvailable();
    void SetSelectedConnectorType(ConnectorType value);
    ConnectorType GetSelectedConnectorType();
    IEnumerable<ConnectorType> GetAvailableConnectorTypes();
    int GetNumberSecondSmxSlotsAvailable();
    bool GetUseSecondSmxSlot();
    void SetUseSecondSmxSlot(bool value);
    bool GetUseSecondSmxSlotMayBeChanged();
    bool GetUsableAsSingleSafetyEncoder();
    void SetUsableAsSingleSafetyEncoder(bool value);
    bool GetUsableForDualEncoderSafety();
    void SetUsableForDualEncoderSafety(bool value);
}
