namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    using System;

    using Siemens.Dalrilin.CableDimensioning.Common.Ul;
    using Siemens.Dalrilin.CPD.Common;

    /// <summary>
    /// Base class for creating mains network voltages for IEC and UL cases
    /// </summary>
    public abstract class BaseNetVoltage : INetVoltage, IFormattable
    {
        /// <summary>
        /// implicit operator Returns NetVoltage for the given instance
        /// </summary>
        /// <param name="netVoltage">Instance of BaseNetVoltage</param>
        public static implicit operator int(BaseNetVoltage netVoltage)
        {
            // A null instance converts to 0 instead of throwing.
            return netVoltage != null ? netVoltage.EffectiveVoltage : 0;
        }

        /// <summary>
        /// Creates the network voltage from the infeed
        /// </summary>
        /// <param name="infeed">infeed</param>
        /// <returns>network voltage for IEC or UL as needed</returns>
        public static BaseNetVoltage CreateFromInfeed(ICpdInfeed infeed)
        {
            if (infeed is IInfeedIec infeedIec)
            {
                // The IEC voltage is the minimum of the nominal voltage range, read in whole
                // volts.
                return new IecNetVoltage(infeedIec.ElectricalNet.NominalVoltage.Minimum.GetInt(Cyravex.Shared.Units.Unit.Volt));
            }
            else if (infeed is IInfeedUl infeedUl)
            {
                return new UlNetVoltage(infeedUl.ElectricalNet.NominalVoltage);
            }
            else
            {
                // Only IEC and UL infeeds are supported; any other infeed type throws.
                throw new ArgumentException("infeed not recoginzed", nameof(infeed));
            }
        }

        /// <summary>
        /// Gets the effective voltage for IEC and UL cases depending on the number of poles
        /// </summary>
        public abstract int EffectiveVoltage { get; }

        /// <summary>
        /// Gets the network standard
        /// </summary>
        public abstract NetStandard NetStandard { get; }

        /// <summary>
        /// Creates string from object
        /// </summary>
        /// <param name="format">format specifier</param>
        /// <param name="formatProvider">An object that supplies culture-specific parsing information. This parameter can be null.</param>
        /// <returns>Returns EffectiveVoltage</returns>
        public virtual string ToString(string format, IFormatProvider formatProvider)
        {
            return this.EffectiveVoltage.ToString(format, formatProvider);
        }

        /// <summary>
        /// gets the voltage for the given number of poles
        /// </summary>
        /// <param name="poles">poles</param>
        /// <returns>value depending on number of poles</returns>
        public virtual int GetEffectiveVoltage(Poles poles)
        {
            var voltage = this.EffectiveVoltage;

            // only for IEC and UL
            if (poles == Poles.Two || poles == Poles.Three)
            {
                // Two and three poles are both reduced to the one pole voltage. Example: 400 V
                // gives (int)(400 / 1.732) = 230 V.
                return this.GetEffectiveVoltage(1);
            }

            // Every other Poles value returns the full voltage unchanged.
            return voltage; //// Poles.None
        }

        /// <summary>
        /// Gets the voltage for the given number of poles
        /// </summary>
        /// <param name="poleCount">number of poles</param>
        /// <returns>value depending on number of poles</returns>
        public virtual int GetEffectiveVoltage(int poleCount)
        {
            var voltage = this.EffectiveVoltage;
            if (poleCount == 1)
            {
                // The cast truncates, it does not round. Example: 690 / 1.732 = 398.37 gives 398.
                voltage = (int)(voltage / Math.Sqrt(3));
            }

            return voltage;
        }
    }

    /// <summary>
    /// Network voltage for the IEC variant
    /// </summary>
    public class IecNetVoltage : BaseNetVoltage
    {
        private NetStandard m_NetStandard = NetStandard.IEC;

        /// <summary>
        /// Initializes a new instance of the <see cref="IecNetVoltage"/> class.
        /// </summary>
        /// <param name="netVoltage">The voltage</param>
        public IecNetVoltage(int netVoltage)
        {
            this.NetVoltage = netVoltage;
        }

        /// <summary>
        /// Gets the network standard
        /// </summary>
        public override NetStandard NetStandard
        {
            get
            {
                return this.m_NetStandard;
            }
        }

        /// <summary>
        /// Gets the effective voltage for IEC depending on the number of poles
        /// </summary>
        public override int EffectiveVoltage
        {
            get
            {
                return this.NetVoltage;
            }
        }

        /// <summary>
        /// Gets the voltage
        /// </summary>
        public int NetVoltage { get; }

        /// <summary>
        /// ToString with Unit for IEC
        /// </summary>
        /// <returns>Netvoltage with unit default as Volt. Example: 240V</returns>
        public override string ToString()
        {
            return this.EffectiveVoltage.ToString() + "V";
        }
    }

    /// <summary>
    /// Network voltage for the UL variant
    /// </summary>
    public class UlNetVoltage : BaseNetVoltage
    {
        private NetStandard m_NetStandard = NetStandard.UL508;

        /// <summary>
        /// Initializes a new instance of the <see cref="UlNetVoltage"/> class.
        /// </summary>
        /// <param name="voltage">The UlMainCircuitVaoltage</param>
        public UlNetVoltage(UlMainCircuitVoltage voltage)
        {
            this.NetVoltage = voltage;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UlNetVoltage"/> class.
        /// </summary>
        /// <param name="voltage">The voltage</param>
        public UlNetVoltage(int voltage)
        {
            // Any number other than 240, 480 or 600 falls back to Default, whose effective voltage
            // is 0.
            this.NetVoltage = UlMainCircuitVoltage.None;
            switch (voltage)
            {
                case 240:
                    this.NetVoltage = UlMainCircuitVoltage.AC240;
                    break;
                case 480:
                    this.NetVoltage = UlMainCircuitVoltage.AC480;
                    break;
                case 600:
                    this.NetVoltage = UlMainCircuitVoltage.AC600;
                    break;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UlNetVoltage"/> class.
        /// </summary>
        /// <param name="voltage">The voltage as string</param>
        public UlNetVoltage(string voltage)
        {
            // A null string is treated like any unknown text and gives Default.
            voltage ??= string.Empty;
            switch (voltage)
            {
                case "240V":
                    this.NetVoltage = UlMainCircuitVoltage.AC240;
                    break;
                case "480V":
                    this.NetVoltage = UlMainCircuitVoltage.AC480;
                    break;
                case "480Y/277V":
                    this.NetVoltage = UlMainCircuitVoltage.AC480Y_277;
                    break;
                case "600V":
                    this.NetVoltage = UlMainCircuitVoltage.AC600;
                    break;
                case "600Y/347V":
                    this.NetVoltage = UlMainCircuitVoltage.AC600Y_347;
                    break;
                default:
                    this.NetVoltage = UlMainCircuitVoltage.None;
                    break;
            }
        }

        /// <summary>
        /// Gets the network standard
        /// </summary>
        public override NetStandard NetStandard
        {
            get
            {
                return this.m_NetStandard;
            }
        }

        /// <summary>
        /// Gets the effective voltage for UL depending on the number of poles
        /// </summary>
        public override int EffectiveVoltage
        {
            get
            {
                // Default and any unlisted value yield 0. The Y variants report their line
                // voltage, 480 or 600.
                int effectiveVoltage = 0;
                switch (this.NetVoltage)
                {
                    case UlMainCircuitVoltage.AC240:
                        effectiveVoltage = 240;
                        break;
                    case UlMainCircuitVoltage.AC480:
                    case UlMainCircuitVoltage.AC480Y_277:
                        effectiveVoltage = 480;
                        break;
                    case UlMainCircuitVoltage.AC600:
                    case UlMainCircuitVoltage.AC600Y_347:
                        effectiveVoltage = 600;
                        break;
                }

                return effectiveVoltage;
            }
        }

        /// <summary>
        /// Gets the voltage
        /// </summary>
        public UlMainCircuitVoltage NetVoltage { get; }

        /// <summary>
        /// Gets the voltage for the given number of poles
        /// </summary>
        /// <param name="poleCount">number of poles</param>
        /// <returns>value depending on number of poles</returns>
        public override int GetEffectiveVoltage(int poleCount)
        {
            // The base class already divides by the square root of three for one pole. Example:
            // 480 gives 277.
            var voltage = base.GetEffectiveVoltage(poleCount);

            // only single pole needs recalculation after base class: Without UL_564, where all three poles are loadfeeders (series), the voltage must be calculated for each pole seperately
            if (poleCount == 1)
            {
                if (this.NetVoltage == UlMainCircuitVoltage.AC600Y_347 || this.NetVoltage == UlMainCircuitVoltage.AC600)
                {
                    // For 600 and 600Y/347 a single pole is set to 347 directly rather than taken
                    // from the truncated 600 / 1.732 = 346.
                    voltage = 347; //// 208Y/120V max. up to 347V per pole
                }
            }

            return voltage;
        }

        /// <summary>
        /// ToString with Unit for UL
        /// </summary>
        /// <returns>Netvoltage with unit  Examples: 240V; 480Y/277V; 600Y/347V;</returns>
        public override string ToString()
        {
            // Y variants need both values in the text, so they replace the plain "<voltage>V"
            // form.
            var textRepr = this.EffectiveVoltage.ToString() + "V";
            switch (this.NetVoltage)
            {
                case UlMainCircuitVoltage.AC480Y_277:
                    textRepr = "480Y/277V";
                    break;
                case UlMainCircuitVoltage.AC600Y_347:
                    textRepr = "600Y/347V";
                    break;
            }

            return textRepr;
        }

        /// <summary>
        /// Creates string from object
        /// </summary>
        /// <param name="format">format specifier</param>
        /// <param name="formatProvider">An object that supplies culture-specific parsing information. This parameter can be null.</param>
        /// <returns>Returns single or dual value</returns>
        public override string ToString(string format, IFormatProvider formatProvider)
        {
            string text;
            switch (this.NetVoltage)
            {
                case UlMainCircuitVoltage.AC480Y_277:
                    // The format is applied to each number separately and no "V" is appended,
                    // unlike ToString().
                    text = (480).ToString(format, formatProvider) + "Y/" + 277.ToString(format, formatProvider);
                    break;
                case UlMainCircuitVoltage.AC600Y_347:
                    text = (600).ToString(format, formatProvider) + "Y/" + 347.ToString(format, formatProvider);
                    break;
                default:
                    text = base.ToString(format, formatProvider);
                    break;
            }

            return text;
        }
   }
}
