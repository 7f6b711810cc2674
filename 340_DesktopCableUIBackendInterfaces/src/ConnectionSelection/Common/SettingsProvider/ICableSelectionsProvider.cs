// Interface of the cable UI backend (missing from the tree): the members of its implementation in 107 that callers use.
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Common.UI.Backend.Controller;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel.ConnectionSelection;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NumericValue;
using System.Collections.Generic;
using System;

namespace Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;

/// <summary>
/// Stores the user's cable settings as get/set pairs: the segmentation type, the
/// mounting-components flag, the power connector, and a minimum length for each of the five cable
/// slots. It holds neither selected cables nor value lists. The cable controller interfaces add the
/// selected cables and the choice lists on top of the same settings.
/// </summary>
public interface ICableSelectionsProvider
{
    CableSegmentationType GetCableSegmentationType();
    void SetCableSegmentationType(CableSegmentationType value);
    bool GetAddMountingComponents();
    void SetAddMountingComponents(bool value);
    /// <summary>
    /// The power connector pair sits in this common provider, and
    /// IPowerConnectionSelectionCableController exposes the same pair.
    /// </summary>
    S120MoMoPowerConnectorType GetPowerConnector();
    void SetPowerConnector( S120MoMoPowerConnectorType value);
    /// <summary>
    /// The five length pairs match those of IConnectionSelectionCableControllerBase one for one.
    /// Here, though, the adapter pair follows directly after the basic one.
    /// </summary>
    NumericInputValue GetBasicCableMinLength();
    void SetBasicCableMinLength(NumericInputValue value);
    NumericInputValue GetAdapterCableMinLength();
    void SetAdapterCableMinLength(NumericInputValue value);
    NumericInputValue GetFirstExtensionCableMinLength();
    void SetFirstExtensionCableMinLength(NumericInputValue value);
    NumericInputValue GetSecondExtensionCableMinLength();
    void SetSecondExtensionCableMinLength(NumericInputValue value);
    NumericInputValue GetThirdExtensionCableMinLength();
    void SetThirdExtensionCableMinLength(NumericInputValue value);
}
