/*
 * Positions a fixed-size cable length indicator at the given coordinates and, when a length is
 * given, lists it as one formatted string for display.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.SLD.Common;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    internal class CableLengthIndicatorViewModel : SldViewModelBase
    {
        public List<string> PropertiesToDisplay { get; } = new();

        public CableLengthIndicatorViewModel(double left, double top, ValueWithUnit cableLength, ITextProvider textProvider = null)
        {
            Left = left;
            Top = top;
            AutomationIdProperties = "CableLengthIndicatorProperties";
            Width = SldConstants.LengthIndicatorWidth;
            Height = SldConstants.LengthIndicatorHeight;

            // With no cable length the list stays empty; the culture comes from the text provider,
            // or is null when no provider is given.
            if (cableLength != null)
            {
                PropertiesToDisplay.Add(cableLength.AsString(textProvider?.GetCurrentCulture(), true));
            }
        }
    }
}
