using System;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.GearBoxCalculations
{
    /// <summary>
    /// Calculates the efficiency of gearboxes depending on the output speed (N2).
    /// </summary>
    public class GearBoxEtaCalculation : IGearBoxEtaProvider, ICloneable<IGearBoxEtaProvider>
    {
        private readonly GearboxType _gearboxType;
        private readonly double _totalGearboxRatio;
        private readonly SZDouble _nominalEta;
        private readonly GearBoxWormEtaData _gearBoxWormEtaData;
        private readonly bool _suppressGearboxThermalLosses;

        /// <summary>
        /// Gets the nominal efficiency factor of the gearbox.
        /// </summary>
        public SZDouble NominalEta => _nominalEta;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="gearboxType">Type of the gearbox.</param>
        /// <param name="totalGearboxRatio">Gearbox ratio.</param>
        /// <param name="nominalEta">Nominal efficiency factor of the gearbox.</param>
        /// <param name="gearBoxWormEtaData">Data of the gearbox if the gearbox is a worm gearbox.</param>
        /// <param name="suppressGearboxThermalLosses">Boolean value to suppress the thermal losses of the gearbox if the gearbox is a worm gearbox.</param>
        public GearBoxEtaCalculation(
            GearboxType gearboxType,
            double totalGearboxRatio,
            SZDouble nominalEta,
            GearBoxWormEtaData gearBoxWormEtaData,
            bool suppressGearboxThermalLosses)
        {
            _suppressGearboxThermalLosses = suppressGearboxThermalLosses;
            _gearboxType = gearboxType;
            _totalGearboxRatio = totalGearboxRatio;
            _nominalEta = nominalEta;
            _gearBoxWormEtaData = gearBoxWormEtaData;
        }

        /// <summary>
        /// Calculates the gearbox specific Eta factor depending on the output speed.
        /// </summary>
        /// <param name="outputSpeed">The speed at the gearbox output shaft.</param>
        /// <returns>The gearbox specific Eta factor. Its value is 0 ... 1.</returns>
        double IGearBoxEtaProvider.CalculateEta(double outputSpeed)
        {
            var nominalEta = _nominalEta;
            var wormEtaData = _gearBoxWormEtaData;
            // Suppressing thermal losses sets nominal Eta to 1 and helical Eta to 100 percent;
            // worm toothing and idle loss terms still apply.
            if (_suppressGearboxThermalLosses)
            {
                nominalEta = new SZDouble(1.0);
                wormEtaData = GearBoxWormEtaData.CreateWithHelicalEta(wormEtaData, new SZDouble(100.0));
            }

            return CalculateEta(_gearboxType, _totalGearboxRatio, nominalEta, wormEtaData, outputSpeed);
        }

        /// <summary>
        /// Calculates the gearbox specific Eta factor depending on the output speed.
        /// </summary>
        /// <param name="gearboxType">The type of the gearbox.</param>
        /// <param name="totalGearboxRatio">gear ratio</param>
        /// <param name="nominalEta">Nominal Eta factor</param>
        /// <param name="wormEtaData">the worm data of the gearbox</param>
        /// <param name="outputSpeed">The speed at the gearbox output shaft.</param>
        /// <returns>The gearbox specific Eta factor. Its value is 0 ... 1.</returns>
        public static double CalculateEta(GearboxType gearboxType, double totalGearboxRatio, SZDouble nominalEta, GearBoxWormEtaData wormEtaData, double outputSpeed)
        {
            // Only worm and helical-worm types use speed-dependent data; every other type returns
            // the nominal Eta unchanged.
            if (gearboxType == GearboxType.HelicalWorm)
                return CalculateEta4HelicalWorm(wormEtaData, totalGearboxRatio, outputSpeed);
            if (gearboxType == GearboxType.Worm)
                return CalculateEta4Worm(wormEtaData, totalGearboxRatio, outputSpeed);

            return nominalEta.Value;
        }

        /// <summary>
        /// Calculates the gearbox specific Eta factor depending on the given parameters.
        /// </summary>
        /// <param name="wormEtaData">worm gearbox efficiency data .</param>
        /// <param name="totalGearboxRatio">gear ratio</param>
        /// <param name="outputSpeed">The speed at the gearbox output.</param>
        /// <returns>The gearbox specific Eta factor. Its value is 0 ... 1.</returns>
        internal static double CalculateEta4HelicalWorm(GearBoxWormEtaData wormEtaData, double totalGearboxRatio, double outputSpeed)
        {
            // Any missing coefficient gives efficiency 0 rather than an exception, so callers see
            // a zero efficiency.
            if (wormEtaData == null
                    || !wormEtaData.WormRatio.HasValue
                    || !wormEtaData.HelicalEta.HasValue
                    || !wormEtaData.FactorA1.HasValue
                    || !wormEtaData.FactorB1.HasValue
                    || !wormEtaData.FactorC1.HasValue
                    || !wormEtaData.FactorA2.HasValue
                    || !wormEtaData.FactorB2.HasValue
                    || !wormEtaData.FactorC2.HasValue
                    || !wormEtaData.FactorA3.HasValue
                    || !wormEtaData.FactorB3.HasValue
                    || !wormEtaData.FactorC3.HasValue
                    || !wormEtaData.FactorA4.HasValue
                    || !wormEtaData.FactorB4.HasValue
                    || !wormEtaData.FactorC4.HasValue
                    || !wormEtaData.T1stability.HasValue
                    || !wormEtaData.T1LH10.HasValue
                    || !wormEtaData.T2max_a.HasValue
                    || !wormEtaData.PvLD.HasValue
                    || !wormEtaData.Pvmax.HasValue)
                return 0.0;

            double etaGearbox = 1.0;
            outputSpeed = Math.Abs(outputSpeed);
            // Worm speed is taken before the clamp below, so it may be 0 at standstill.
            double wormSpeed = outputSpeed * wormEtaData.WormRatio.Value.Value;
            // Output speed is raised to 1 rpm so the power terms that divide by it stay finite.
            if (Compare.Double.IsLower(outputSpeed, 1.0))
                outputSpeed = 1.0;
            double inputSpeed = outputSpeed * totalGearboxRatio;
            double wormToothingValue1 = WormToothingFunction(wormSpeed, wormEtaData.FactorA1.Value.Value, wormEtaData.FactorB1.Value.Value, wormEtaData.FactorC1.Value.Value, "F1");
            // HelicalEta is stored in percent, e.g. 96 becomes 0.96.
            double etaHelical = wormEtaData.HelicalEta.Value.Value / 100;
            double etaTotal = wormToothingValue1 * etaHelical;
            double p2 = CalculateP2(wormEtaData, totalGearboxRatio, outputSpeed, inputSpeed, wormSpeed, etaTotal);
            // Idle loss scales linearly with input speed relative to 1450 rpm; e.g. 2900 rpm
            // doubles PvLD.
            double pLD = wormEtaData.PvLD.Value.Value * inputSpeed / 1450;
            // With zero transmittable power the idle-loss term would divide by zero, so only the
            // toothing and helical efficiency are used.
            if (!Compare.Double.IsEqual(p2, 0))
            {
                // Example: etaTotal 0.8, pLD 0.1, p2 0.9 gives 0.8 / 1.111 = 0.72.
                etaGearbox = etaTotal / (1.0 + pLD / p2);
            }
            else
            {
                etaGearbox = etaTotal;
            }

            return etaGearbox;
        }

        /// <summary>
        /// Calculates the p2 value depending on the given parameters.
        /// </summary>
        /// <param name="wormEtaData">worm gearbox efficiency data .</param>
        /// <param name="totalGearboxRatio">gear ratio</param>
        /// <param name="outputSpeed">The speed at the gearbox output.</param>
        /// <param name="inputSpeed"></param>
        /// <param name="wormSpeed"></param>
        /// <param name="etaTotal"></param>
        /// <returns>Average P2 value</returns>
        internal static double CalculateP2(GearBoxWormEtaData wormEtaData, double totalGearboxRatio, double outputSpeed, double inputSpeed, double wormSpeed, double etaTotal)
        {
            double wormToothingValue2 = WormToothingFunction(wormSpeed, wormEtaData.FactorA2.Value.Value, wormEtaData.FactorB2.Value.Value, wormEtaData.FactorC2.Value.Value, "F2");
            // Uses the F3 form with the third coefficient set; the value is treated as
            // a torque limit alongside the others.
            double wormToothingValue1 = WormToothingFunction(wormSpeed, wormEtaData.FactorA3.Value.Value, wormEtaData.FactorB3.Value.Value, wormEtaData.FactorC3.Value.Value, "F3");
            double wormToothingValue4 = WormToothingFunction(wormSpeed, wormEtaData.FactorA4.Value.Value, wormEtaData.FactorB4.Value.Value, wormEtaData.FactorC4.Value.Value, "F4");
            // Long-term torque scales with the cube root of 1450 over input speed; e.g. at 1450
            // rpm the factor is 1.
            double t2LongTerm = wormEtaData.T1LH10.Value.Value * Math.Pow(1450 / inputSpeed, 1.0 / 3.0) * totalGearboxRatio * etaTotal;
            double t2stab = wormEtaData.T1stability.Value.Value * totalGearboxRatio * etaTotal;
            double t2Max = wormEtaData.T2max_a.Value.Value;
            // 9549.29658551372 is 30000/pi, converting kW and rpm to Nm. An etaTotal of 1 divides
            // by zero here.
            double t2max = wormEtaData.Pvmax.Value.Value / (1 - etaTotal) * 9549.29658551372 / outputSpeed * etaTotal;
            // The smallest of all torque limits is rounded down, then converted back to kW at
            // output speed.
            double p2 = RoundValueT2(Math.Min(t2LongTerm, Math.Min(t2stab, Math.Min(t2Max, Math.Min(wormToothingValue2, Math.Min(wormToothingValue1, Math.Min(wormToothingValue4, t2max))))))) * outputSpeed / 9549.29658551372;
            return p2;
        }

        /// <summary>
        /// Calculates the gearbox specific Eta factor depending on the given parameters.
        /// </summary>
        /// <param name="wormEtaData">worm gearbox efficiency data .</param>
        /// <param name="totalGearboxRatio">gear ratio</param>
        /// <param name="outputSpeed">The speed at the gearbox output.</param>
        /// <returns>The gearbox specific Eta factor. Its value is 0 ... 1.0</returns>
        internal static double CalculateEta4Worm(GearBoxWormEtaData wormEtaData, double totalGearboxRatio, double outputSpeed)
        {
            if (wormEtaData == null
                || !wormEtaData.FactorA1.HasValue
                || !wormEtaData.FactorB1.HasValue
                || !wormEtaData.FactorC1.HasValue
                || !wormEtaData.FactorD.HasValue)
                return 0.0;

            outputSpeed = Math.Abs(outputSpeed);
            // Input speed is held at 250 rpm or more, so low speeds use the 250 rpm efficiency.
            double inputSpeed = Math.Max(outputSpeed * totalGearboxRatio, 250.0);
            // Arithmetic on the nullable coefficients stays nullable; the guard above makes the
            // result non-null.
            var eta = wormEtaData.FactorA1 * (SZDouble)inputSpeed / (wormEtaData.FactorB1 + wormEtaData.FactorC1 * (SZDouble)Math.Pow(inputSpeed, wormEtaData.FactorD.Value.Value));
            return eta.Value.Value;
        }

        /// <summary>
        /// Caluclates the toothing value on the given speed.
        /// </summary>
        /// <param name="speed">current speed</param>
        /// <param name="a">factor a</param>
        /// <param name="b">factor b</param>
        /// <param name="c">factor c</param>
        /// <param name="type">function type</param>
        /// <returns>toothing value</returns>
        internal static double WormToothingFunction(double speed, double a, double b, double c, string type)
        {
            double value = 0;
            if (type == "F1")
            {
                // F1 is c / (1 + a*e^(-b*speed)); a zero denominator yields 0 instead of infinity.
                value = 1.0 + a * Math.Pow(Math.E, -b * speed);
                if (!Compare.Double.IsEqual(value, 0))
                {
                    value = c / value;
                }
                else
                {
                    value = 0;
                }
            }
            else if (type == "F2")
            {
                value = a * SZMath.Pow2(speed) + b * speed + c;
            }
            else if (type == "F3")
            {
                // F3 and F4 clamp speed to 0.1 so the power and logarithm stay defined at zero.
                if (Compare.Double.IsLower(speed, 0.1))
                    speed = 0.1;
                value = a * Math.Pow(speed, b) + c;
            }
            else if (type == "F4")
            {
                if (Compare.Double.IsLower(speed, 0.1))
                    speed = 0.1;
                value = a * Math.Log(speed) + b;
            }

            // Negative results are clipped to 0 for all types; an unknown type returns 0.
            return Math.Max(0, value);
        }

        /// <summary>
        /// Rounds the given T2 value
        /// !pinning of interpolation points of T2 curves is cut off in a certain accuracy-depending manner according to an overall analysis of the efficiency functions measurement deviations!'
        /// 99% of the data is not falling below 90% of the gearbox T2limit.  So analysis in condini is "corretly" wrong to system
        ///=> may become error source in comparision of worm efficiency calculations (condini&system)
        /// </summary>
        /// <param name="t2">t2 value</param>
        /// <returns>rounded t2 value</returns>
        internal static double RoundValueT2(double t2)
        {
            double decade = 0.0;
            Math.Abs(t2);

            // Steps: below 10 uses 0.1, below 200 uses 1, below 1000 uses 5, below 10000 uses 10,
            // else 100.
            if (Compare.Double.IsLower(t2, 10))
                decade = 0.1;
            else if (Compare.Double.IsLower(t2, 200))
                decade = 1.0;
            else if (Compare.Double.IsLower(t2, 1000))
                decade = 5.0;
            else if (Compare.Double.IsLower(t2, 10000))
                decade = 10.0;
            else
                decade = 100.0;


            // The cast truncates toward zero, e.g. 347 with step 5 gives 345, and 12.7 gives 12.
            return (long)(t2 / decade) * decade;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>The clone of the instance of this instance.</returns>
        public IGearBoxEtaProvider Clone()
        {
            // Only the worm data is cloned; nominal Eta is passed on as is.
            return new GearBoxEtaCalculation(
                _gearboxType,
                _totalGearboxRatio,
                _nominalEta,
                _gearBoxWormEtaData?.Clone(),
                _suppressGearboxThermalLosses);
        }
    }
}
