// Interface of the cable UI backend (missing from the tree): the members of its implementation in 107 that callers use.
using Desktop.Cable.Infrastructure.Globalization;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Helpers;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel.ConnectionSelection;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Globalization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System;

namespace Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;

/// <summary>
/// Describes the generic cable-selection controller for one connection. It holds a segmentation
/// type, a mounting-components flag and five cable slots: basic, first to third extension, and
/// adapter. Each slot has a selected cable of type TCable and a minimum length. TCable is limited
/// to UiCable subtypes, and the power variant fixes it to PowerCable. Because the interface extends
/// IDialogUpdateController, the same object can be told to refresh its content after its setters
/// have changed state.
/// </summary>
public interface IConnectionSelectionCableControllerBase<TCable> : IDialogUpdateController where TCable : UiCable
{
    /// <summary>
    /// The article lists for the connection come from this provider. The same
    /// ICableArticlesProvider type offers the additional, pre-selection and cable article lists.
    /// </summary>
    ICableArticlesProvider CableArticlesProvider { get; }
    CableSegmentationType GetCableSegmentationType();
    void SetCableSegmentationType(CableSegmentationType value);
    /// <summary>
    /// Supplies the values a caller can offer when it calls SetCableSegmentationType.
    /// </summary>
    List<CableSegmentationType> GetCableSegmentationTypeValueList();
    /// <summary>
    /// This is separate from the flag below: it says whether the mounting-components option applies
    /// at all, while the get/set pair holds the chosen value.
    /// </summary>
    bool AreMountingComponentsAvailable();
    bool GetAddMountingComponents();
    void SetAddMountingComponents(bool value);
    /// <summary>
    /// Number of extension cables. The interface provides exactly three extension slots: first,
    /// second and third.
    /// </summary>
    int GetCableExtensionCount();
    /// <summary>
    /// Each cable slot appears as two independent get/set pairs. One holds the selected TCable and
    /// the other holds a NumericInputValue minimum length.
    /// </summary>
    TCable GetSelectedBasicCable();
    void SetSelectedBasicCable(TCable cable);
    NumericInputValue GetBasicCableMinLength();
    void SetBasicCableMinLength(NumericInputValue cableLength);
    NumericInputValue GetFirstExtensionCableMinLength();
    void SetFirstExtensionCableMinLength(NumericInputValue cableLength);
    TCable GetSelectedFirstExtensionCable();
    void SetSelectedFirstExtensionCable(TCable cable);
    NumericInputValue GetSecondExtensionCableMinLength();
    void SetSecondExtensionCableMinLength(NumericInputValue cableLength);
    TCable GetSelectedSecondExtensionCable();
    void SetSelectedSecondExtensionCable(TCable cable);
    NumericInputValue GetThirdExtensionCableMinLength();
    void SetThirdExtensionCableMinLength(NumericInputValue cableLength);
    TCable GetSelectedThirdExtensionCable();
    void SetSelectedThirdExtensionCable(TCable cable);
    NumericInputValue GetAdapterCableMinLength();
    void SetAdapterCableMinLength(NumericInputValue cableLength);
    TCable GetSelectedAdapterCable();
    void SetSelectedAdapterCable(TCable cable);
    /// <summary>
    /// Image ids for the motor and converter sides, plus a text for the converter side. All three
    /// are returned as plain strings.
    /// </summary>
    string GetImageIdMotorSite();
    string GetImageIdConverterSite();
    string GetSmxTextConverterSite();
}
