/*
 * Builds the text shown beside an infeed symbol in the single-line diagram, with one constructor
 * for IEC infeeds and one for UL infeeds. Both constructors place and size the symbol through
 * Initialize. They then fill PropertiesToDisplay with short-circuit currents formatted in the
 * service's current culture. The IEC constructor also computes a current from the net's minimum
 * nominal voltage and the maximum current, and makes the text box taller.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.CableDimensioning.Calculation;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Logger;
using Siemens.Dalrilin.CPD.SLD.Common;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common.Resources.Localization;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    internal class InfeedLineViewModel : SldComponentViewModel
    {
        #region Public Properties
        public List<string> PropertiesToDisplay { get; } = new List<string>();
        public int TextboxHeight { get; set; } = 15;
        #endregion

        public InfeedLineViewModel(double left, double top, ICpdDataProvider cpdDataProvider, ICpdService cpdService, IInfeedIec infeed)
        {
            Initialize(left, top);
            // Only the IEC constructor grows the box, by Const_Two times its current value, to
            // make room for its three property lines.
            TextboxHeight = TextboxHeight + TextboxHeight * Constants.Const_Two;
            if(infeed != null)
            {
                double ikmin_ = 0, ikp_ = 0, ithr = 0, idynamic_ = 0;
                // If the net, voltage, minimum or current is missing, the calculation receives 0
                // instead of throwing.
                IkIec.CalculateIksAtInfeed(infeed.ElectricalNet?.NominalVoltage?.Minimum?.AsInt() ?? 0, 
                    infeed.IkMax?.AsInt() ?? 0, 
                    ref ikp_, ref ikmin_, out ithr, out idynamic_);
                // The calculated value is in amperes and is converted to kiloamperes before
                // formatting.
                var ikp = ValueWithUnit.Create(ikp_, Unit.Ampere).AsUnit(Unit.KiloAmpere);
                var culture = cpdService?.TextProvider?.GetCurrentCulture();
                PropertiesToDisplay.Add($"{Strings.Ik1min} = {infeed.IkMin.FormatIkCurrent(culture)}");
                PropertiesToDisplay.Add($"{Strings.Ik1max} = {ikp.FormatIkCurrent(culture)}");
                PropertiesToDisplay.Add($"{Strings.Ik3max} = {infeed.IkMax.FormatIkCurrent(culture)}");
            }
            CPDLogger.Debug("Infeed Line component creation successful");
        }

        #region Private methods
        private void Initialize(double left, double top)
        {
            Left = left;
            Top = top;
            Width = SldConstants.InfeedLineWidth;
            Height = SldConstants.InfeedLineHeight + Constants.Const_Ten;
            AutomationIdProperties = "InfeedProperties";
            AutomationIdSymbol = "InfeedLine";
            // The output point sits at the horizontal centre of the symbol's bottom edge; for
            // example, Left 100 and Width 40 give x = 120.
            ConnectionPointOutput = new System.Windows.Point(Width * 0.5 + Left, Top + Height);
        }
        #endregion
        public InfeedLineViewModel(double left, double top, ICpdDataProvider cpdDataProvider, ICpdService cpdService, IInfeedUl infeed)
        {
            Initialize(left, top);

            var culture = cpdService?.TextProvider?.GetCurrentCulture();
            // With a null infeed, the whole null-conditional chain yields null, so the line shows
            // only the label followed by " = ".
            PropertiesToDisplay.Add($"{Strings.Ikmax} = {infeed?.IkMax.FormatIkCurrent(culture)}");
            CPDLogger.Debug("Infeed Line component creation successful");
        }
    }
}
