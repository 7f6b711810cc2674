/*
 * Maps electrical load descriptions to the WPF icon elements that draw them. Each call builds and
 * returns a new element, and no state is kept between calls. The IEC and UL entry points sort each
 * kind of load into a resistive, inductive or capacitive group. The private helpers then pick a
 * single-phase or three-phase variant from the pole count. Only the resistive icons differ between
 * the IEC and UL standards; inductive and capacitive loads share one icon set.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.ControlPanelDesignerIcons;
using System.Windows;

namespace Siemens.Dalrilin.CPD.SLD.SLD.FactoryClasses
{
    /// <summary>
    /// The static class for icon factory
    /// </summary>
    internal static class IconFactory
    {
        #region Internal Methods

        /// <summary>
        /// Gets the load icon.
        /// </summary>
        /// <returns>The load icon.</returns>
        internal static UIElement GetLoadIcon()
        {
            return new LoadIcon();
        }

        /// <summary>
        /// Gets the IEC load icon.
        /// </summary>
        /// <param name="kindOfLoad">Kind of load.</param>
        /// <param name="poles">Poles.</param>
        /// <returns>The IEC load icon, or null for an unsupported kind of load.</returns>
        internal static UIElement GetIecLoadIcon(KindOfLoad kindOfLoad, Poles poles)
        {
            // Several kinds of load share one icon group; for example, Pumping is drawn as
            // resistive and Conveying as inductive. Any kind not listed here falls through to
            // null, so callers must handle a null result.
            switch (kindOfLoad)
            {
                case KindOfLoad.Resistive:
                case KindOfLoad.Lighting:
                case KindOfLoad.AC21_Heater:
                case KindOfLoad.Pumping:
                    return GetResistiveLoadIecIcon(poles);
                case KindOfLoad.Inductive:
                case KindOfLoad.Conveying:
                case KindOfLoad.MixingOrStirring:
                case KindOfLoad.AgitatingOrAeration:
                    return GetInductiveLoadIcon(poles);
                case KindOfLoad.Capacitive:
                case KindOfLoad.CompensationDevice:
                    return GetCapacitiveLoadIcon(poles);
            }

            return null;
        }

        /// <summary>
        /// Gets the UL load icon.
        /// </summary>
        /// <param name="kindOfLoad">Kind of load.</param>
        /// <param name="poles">Poles.</param>
        /// <returns>The UL load icon, or null for an unsupported kind of load.</returns>
        internal static UIElement GetUlLoadIcon(KindOfLoad kindOfLoad, Poles poles)
        {
            // This follows the same grouping as the IEC method, except that resistive kinds get
            // the UL drawing. Unlisted kinds return null.
            switch (kindOfLoad)
            {
                case KindOfLoad.Resistive:
                case KindOfLoad.Lighting:
                case KindOfLoad.AC21_Heater:
                case KindOfLoad.Pumping:
                    return GetResistiveLoadUlIcon(poles);
                case KindOfLoad.Inductive:
                case KindOfLoad.Conveying:
                case KindOfLoad.MixingOrStirring:
                case KindOfLoad.AgitatingOrAeration:
                    return GetInductiveLoadIcon(poles);
                case KindOfLoad.Capacitive:
                case KindOfLoad.CompensationDevice:
                    return GetCapacitiveLoadIcon(poles);
            }

            return null;
        }
        /// <summary>
        /// The check relies on the enum's numeric order. Values above Poles.Three get the generic
        /// power supply icon, while Three and every value below it get the three-phase icon.
        /// </summary>
        internal static UIElement GetPowerSupplyLoadIcon(Poles poles)
        {
            return poles > Poles.Three ? new PowerSupplyLoadIcon() : new PowerSupplyThreePhaseLoadIcon();
        }
        internal static UIElement GetPowerSocketLoadIcon()
        {
            return new PowerSocketLoadIcon();
        }

        /// <summary>
        /// A motion-controlled load is drawn with the frequency converter icon.
        /// </summary>
        internal static UIElement GetMotionControlledLoadIcon()
        {
            return new FrequencyConverterIcon();
        }

        /// <summary>
        /// Only Poles.OnePlusNeutral counts as single-phase here. Every other value, including
        /// Poles.One and Poles.Two, gets the three-phase capacitive icon, and the next three
        /// helpers use the same rule.
        /// </summary>
        private static UIElement GetCapacitiveLoadIcon(Poles poles)
        {
            return poles == Poles.OnePlusNeutral ? new CapacitiveLoadSinglePhase() : new CapacitiveLoadThreePhase();
        }

        private static UIElement GetInductiveLoadIcon(Poles poles)
        {
            return poles == Poles.OnePlusNeutral ? new InductiveLoadSinglePhase() : new InductiveLoadThreePhase();
        }

        private static UIElement GetResistiveLoadIecIcon(Poles poles)
        {
            return poles == Poles.OnePlusNeutral ? new ResistiveLoadIecSinglePhase() : new ResistiveLoadIecThreePhase();
        }

        private static UIElement GetResistiveLoadUlIcon(Poles poles)
        {
            return poles == Poles.OnePlusNeutral ? new ResistiveLoadUlSinglePhase() : new ResistiveLoadUlThreePhase();
        }

        /// <summary>
        /// Poles.One and Poles.OnePlusNeutral both draw a one-pole cable, and ThreePlusNeutral
        /// draws the 3N cable. Poles.Three and any value not listed fall to the default, which is
        /// the three-pole cable.
        /// </summary>
        internal static UIElement GetCableIcon(Poles poles)
        {
            UIElement control;
            switch (poles)
            {
                case Poles.OnePlusNeutral:
                case Poles.One:
                    control = new CableOnePole();
                    break;
                case Poles.Two:
                    control = new CableTwoPole();
                    break;
                case Poles.ThreePlusNeutral:
                    control = new CableThreeNPole();
                    break;
                default:
                    control = new CableThreePole();
                    break;
            }
            return control;
        }

        #endregion
    }
}
