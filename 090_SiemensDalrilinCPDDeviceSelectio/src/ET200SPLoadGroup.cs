using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection;

/// <summary>
/// Groups the slots of one ET200SP rack along with its extension state and validity.
/// </summary>
public class ET200SPLoadGroup
{
    #region Properties

    /// <summary>
    /// Rack-Nr. (main Rack nr. 0, Extension Rack nr. 1, ...)
    /// </summary>
    public int RackNumber { get; set; }

    /// <summary>
    /// List of Slots in this ET200SP-Rack/does not include not communal module
    /// </summary>
    public IReadOnlyList<ICpdSlot> Slots { get; set; }

    /// <summary>
    /// flag if ET200SP rack is extensible
    /// </summary>
    public bool IsExtensible { get; set; }

    /// <summary>
    /// Number of slots left on the rack if it is extensible
    /// </summary>
    public int ExtensionSlotNumber { get; set; }

    /// <summary>
    /// Calculation limits are in specification
    /// </summary>
    public bool IsValid { get; set; }

    #endregion

    public ET200SPLoadGroup() { }
}
