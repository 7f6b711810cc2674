/*
 * Turns the brake connection selection stored on a cable into a PersistedCableSelection.
 */
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.UI.Backend;

public class BrakeCableConnectionPersistedDataProvider : ICableConnectionPersistedDataProvider
{
    public PersistedCableSelection GetPersistedCableSelection(bool converterHasCabinetWall, IReadOnlyCable cable)
    {
        bool isCableSelectionStored = cable?.IsBrakeConnectionSelectionStored() ?? false;

        // Minimum length and article are read only when a brake selection is stored, and are null
        // otherwise; a null cable counts as not stored. The segmentation type is always the
        // default value, and the remaining arguments are fixed.
        return new PersistedCableSelection(converterHasCabinetWall, default(CableSegmentationType), isCableSelectionStored, isCableSelectionStored ? cable.GetBrakeBasicCableMinLength() : null, isCableSelectionStored ? cable.GetBrakeConnectionBasicCableArticle() : null, null, false, string.Empty, false);
    }
}
