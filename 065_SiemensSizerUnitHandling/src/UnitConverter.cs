/*
 * Converts a double from one unit to another, where both units are Ids.UnitId values of the same
 * quantity, such as mass, length, time, power, angle or memory size. Convert branches first on the
 * source unit and then on the target unit, and each pair that the tables list returns the value
 * unchanged or multiplied or divided by a fixed factor. Some factors use Math.PI, and the
 * acceleration and jerk factors use one gravity constant. The class holds no state except that
 * constant, so separate calls do not affect one another. Any pair the tables do not list,
 * including every pair that crosses quantities, ends in an ArgumentException that names both
 * units.
 */
using System;
using Siemens.Sizer.UnitHandling;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Siemens.Sizer.UnitHandling
{
    /// <summary>
    /// Callers that hold an IUnitConverter reach this table through the interface. The class needs
    /// no setup and takes no constructor arguments, so a new instance can convert straight away.
    /// </summary>
    public class UnitConverter : IUnitConverter
    {
        /// <summary>
        /// Standard gravity in m/s². It is the only link between the g-based units and the metric
        /// units for acceleration and jerk. For example, 2 g times 9.80665 gives 19.6133 m/s², and
        /// dividing 19.6133 m/s² by it gives 2 g again.
        /// </summary>
        private const double GravitationalAcceleration = 9.80665;

        /// <summary>
        /// value is read in sourceUnit and returned in targetUnit. The pair must appear in the
        /// tables below; any other pair throws an ArgumentException instead of returning a number.
        /// Zero stays zero and a negative value keeps its sign. NaN and infinity pass through the
        /// double arithmetic unchanged. There is no range check, so a very large value times a
        /// large factor can become infinity.
        /// </summary>
        public double Convert(double value, Ids.UnitId sourceUnit, Ids.UnitId targetUnit)
        {
            // result starts as the input. Every identity branch below only breaks, so a conversion
            // to the same unit returns the caller's value bit for bit.
            var result = value;
            // The outer switch picks the source unit, and each case holds an inner switch on the
            // target unit. Every outer case ends in break, so control reaches the single return at
            // the end unless a throw happens first. A new unit must be added as its own outer case
            // and also as a target inside each sibling case of its quantity; any pair that is left
            // out will throw.
            switch (sourceUnit)
            {
                // NotRelevant stands for a value that has no unit, and it converts only to itself.
                // NotRelevant to NotRelevant returns the value unchanged, and any other target
                // throws. So a value without a unit cannot pass silently into a field that has a
                // unit.
                case Ids.UnitId.NotRelevant:
                    if (targetUnit != Ids.UnitId.NotRelevant)
                        throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
                    break;
                #region Mass_kt unit convertion
				// Mass factors step by 1000 from kilotonne to tonne to kilogram to gram, so every
				// factor is a power of ten. For example, 2 kt gives 2000 t, 2e6 kg and 2e9 g.
				case Ids.UnitId.Mass_kt:
					switch (targetUnit)
					{
						case Ids.UnitId.Mass_kt:
							break;
						case Ids.UnitId.Mass_t:
							result = value * 1000;
							break;
						case Ids.UnitId.Mass_kg:
							result = value * 1e06;
							break;
						case Ids.UnitId.Mass_g:
							result = value * 1e09;
							break;
						// Every target outside the mass family lands here. The message builds both
						// unit names with ToString, which gives the member name for a defined enum
						// value.
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Mass_t unit convertion
				// Moving to a smaller unit multiplies and moving to a larger unit divides. For
				// example, 1500 t gives 1.5 kt, 1.5e6 kg and 1.5e9 g.
				case Ids.UnitId.Mass_t:
					switch (targetUnit)
					{
						case Ids.UnitId.Mass_t:
							break;
						case Ids.UnitId.Mass_kt:
							result = value / 1000;
							break;
						case Ids.UnitId.Mass_kg:
							result = value * 1000;
							break;
						case Ids.UnitId.Mass_g:
							result = value * 1e06;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Mass_kg unit convertion
				// The code divides by 1e06, which is an exact double; 1e-6 has no exact binary
				// form. For example, 2500 kg gives 0.0025 kt, 2.5 t and 2.5e6 g.
				case Ids.UnitId.Mass_kg:
					switch (targetUnit)
					{
						case Ids.UnitId.Mass_kg:
							break;
						case Ids.UnitId.Mass_kt:
							result = value / 1e06;
							break;
						case Ids.UnitId.Mass_t:
							result = value / 1000;
							break;
						case Ids.UnitId.Mass_g:
							result = value * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Mass_g unit convertion
				// Gram is the smallest mass unit here. For example, 5e9 g gives 5 kt, 5000 t and
				// 5e6 kg.
				case Ids.UnitId.Mass_g:
					switch (targetUnit)
					{
						case Ids.UnitId.Mass_g:
							break;
						case Ids.UnitId.Mass_kt:
							result = value / 1e09;
							break;
						case Ids.UnitId.Mass_t:
							result = value / 1e06;
							break;
						case Ids.UnitId.Mass_kg:
							result = value / 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Length_km unit convertion
				// Metric length factors are powers of ten. Only the inch target uses a different
				// factor, 2.54e-5, which is the length of one inch in kilometres.
				case Ids.UnitId.Length_km:
					switch (targetUnit)
					{
						case Ids.UnitId.Length_km:
							break;
						case Ids.UnitId.Length_m:
							result = value * 1000;
							break;
						case Ids.UnitId.Length_cm:
							result = value * 100000;
							break;
						case Ids.UnitId.Length_mm:
							result = value * 1e06;
							break;
						case Ids.UnitId.Length_MicroMeter:
							result = value * 1e09;
							break;
						case Ids.UnitId.Length_Inch:
							// Dividing by the kilometre length of an inch turns 1 km into about
							// 39370.08 in.
							result = value / 2.54e-5;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Length_m unit convertion
				// The metre is the base unit of the length family. For example, 3 m gives 0.003
				// km, 300 cm, 3000 mm and 3e6 µm.
				case Ids.UnitId.Length_m:
					switch (targetUnit)
					{
						case Ids.UnitId.Length_m:
							break;
						case Ids.UnitId.Length_km:
							result = value / 1000;
							break;
						case Ids.UnitId.Length_cm:
							result = value * 100;
							break;
						case Ids.UnitId.Length_mm:
							result = value * 1000;
							break;
						case Ids.UnitId.Length_MicroMeter:
							result = value * 1e06;
							break;
						case Ids.UnitId.Length_Inch:
							// 0.0254 m is one inch, so dividing by it turns 1 m into about 39.37
							// in.
							result = value / 0.0254;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Length_cm unit convertion
				// 100000 cm make a kilometre. For example, 250 cm gives 0.0025 km, 2.5 m, 2500 mm,
				// 2.5e6 µm and about 98.43 in.
				case Ids.UnitId.Length_cm:
					switch (targetUnit)
					{
						case Ids.UnitId.Length_cm:
							break;
						case Ids.UnitId.Length_km:
							result = value / 100000;
							break;
						case Ids.UnitId.Length_m:
							result = value / 100;
							break;
						case Ids.UnitId.Length_mm:
							result = value * 10;
							break;
						case Ids.UnitId.Length_MicroMeter:
							result = value * 10000;
							break;
						case Ids.UnitId.Length_Inch:
							result = value / 2.54;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Length_mm unit convertion
				// A millimetre is a tenth of a centimetre and a thousandth of a metre. For
				// example, 127 mm gives 5 in, 12.7 cm and 0.127 m.
				case Ids.UnitId.Length_mm:
					switch (targetUnit)
					{
						case Ids.UnitId.Length_mm:
							break;
						case Ids.UnitId.Length_km:
							result = value / 1e06;
							break;
						case Ids.UnitId.Length_m:
							result = value / 1000;
							break;
						case Ids.UnitId.Length_cm:
							result = value / 10;
							break;
						case Ids.UnitId.Length_MicroMeter:
							result = value * 1000;
							break;
						case Ids.UnitId.Length_Inch:
							result = value / 25.4;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Length_MicroMeter unit convertion
				// The micrometre is the smallest length unit here, with 25400 µm to the inch. For
				// example, 76200 µm gives 3 in, 76.2 mm and 0.0762 m.
				case Ids.UnitId.Length_MicroMeter:
					switch (targetUnit)
					{
						case Ids.UnitId.Length_MicroMeter:
							break;
						case Ids.UnitId.Length_km:
							result = value / 1e09;
							break;
						case Ids.UnitId.Length_m:
							result = value / 1e06;
							break;
						case Ids.UnitId.Length_cm:
							result = value / 10000;
							break;
						case Ids.UnitId.Length_mm:
							result = value / 1000;
							break;
						case Ids.UnitId.Length_Inch:
							result = value / 25400;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Length_Inch unit convertion
				// An inch is 25.4 mm by definition, so 2 in give 50.8 mm.
				case Ids.UnitId.Length_Inch:
					switch (targetUnit)
					{
						case Ids.UnitId.Length_Inch:
							break;
						case Ids.UnitId.Length_km:
							// Each inch factor here is the reciprocal of the one used in the
							// opposite direction. So converting to inches and back returns the
							// start value, up to double rounding. For example, 100 in gives
							// 0.00254 km and 2.54 m.
							result = value * 2.54e-5;
							break;
						case Ids.UnitId.Length_m:
							result = value * 0.0254;
							break;
						case Ids.UnitId.Length_cm:
							result = value * 2.54;
							break;
						case Ids.UnitId.Length_mm:
							result = value * 25.4;
							break;
						case Ids.UnitId.Length_MicroMeter:
							result = value * 25400;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Current_MA unit convertion
				// Current factors step by 1000 through MA, kA, A and mA. For example, 0.002 MA
				// gives 2 kA, 2000 A and 2e6 mA.
				case Ids.UnitId.Current_MA:
					switch (targetUnit)
					{
						case Ids.UnitId.Current_MA:
							break;
						case Ids.UnitId.Current_kA:
							result = value * 1000;
							break;
						case Ids.UnitId.Current_A:
							result = value * 1e06;
							break;
						case Ids.UnitId.Current_mA:
							result = value * 1e09;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Current_kA unit convertion
				// This branch sits between MA and A, so both of those targets are one step of 1000
				// away. For example, 3.2 kA gives 0.0032 MA, 3200 A and 3.2e6 mA.
				case Ids.UnitId.Current_kA:
					switch (targetUnit)
					{
						case Ids.UnitId.Current_kA:
							break;
						case Ids.UnitId.Current_MA:
							result = value / 1000;
							break;
						case Ids.UnitId.Current_A:
							result = value * 1000;
							break;
						case Ids.UnitId.Current_mA:
							result = value * 1e06;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Current_A unit convertion
				// The ampere is the base unit of the current family. For example, 1500 A gives
				// 0.0015 MA, 1.5 kA and 1.5e6 mA.
				case Ids.UnitId.Current_A:
					switch (targetUnit)
					{
						case Ids.UnitId.Current_A:
							break;
						case Ids.UnitId.Current_MA:
							result = value / 1e06;
							break;
						case Ids.UnitId.Current_kA:
							result = value / 1000;
							break;
						case Ids.UnitId.Current_mA:
							result = value * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Current_mA unit convertion
				// The milliampere is the smallest current unit here. For example, 1500 mA gives
				// 1.5 A, 0.0015 kA and 1.5e-6 MA.
				case Ids.UnitId.Current_mA:
					switch (targetUnit)
					{
						case Ids.UnitId.Current_mA:
							break;
						case Ids.UnitId.Current_MA:
							result = value / 1e09;
							break;
						case Ids.UnitId.Current_kA:
							result = value / 1e06;
							break;
						case Ids.UnitId.Current_A:
							result = value / 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Period_d unit convertion
				// Time factors use steps of 60 and 24 instead of powers of ten. A day is 24 h,
				// 1440 min and 86400 s, so 2 d gives 48 h, 2880 min and 172800 s.
				case Ids.UnitId.Period_d:
					switch (targetUnit)
					{
						case Ids.UnitId.Period_d:
							break;
						case Ids.UnitId.Period_h:
							result = value * 24;
							break;
						case Ids.UnitId.Period_min:
							result = value * 1440;
							break;
						case Ids.UnitId.Period_s:
							result = value * 86400;
							break;
						case Ids.UnitId.Period_ms:
							// 8.64e07 ms per day is 86400 s times 1000. The microsecond factor on
							// the next branch adds one more factor of 1000.
							result = value * 8.64e07;
							break;
						case Ids.UnitId.Period_MicroSecond:
							result = value * 8.64e10;
							break;
						case Ids.UnitId.Period_kh:
							// A day of 24 h is 0.024 kh, so 500 d gives 12 kh.
							result = value * 0.024;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Period_h unit convertion
				// For example, 1.5 h gives 0.0625 d, 90 min, 5400 s and 5.4e6 ms.
				case Ids.UnitId.Period_h:
					switch (targetUnit)
					{
						case Ids.UnitId.Period_h:
							break;
						case Ids.UnitId.Period_d:
							result = value / 24;
							break;
						case Ids.UnitId.Period_min:
							result = value * 60;
							break;
						case Ids.UnitId.Period_s:
							result = value * 3600;
							break;
						case Ids.UnitId.Period_ms:
							result = value * 3.6e06;
							break;
						case Ids.UnitId.Period_MicroSecond:
							result = value * 3.6e09;
							break;
						case Ids.UnitId.Period_kh:
							// For example, 3500 h gives 3.5 kh.
							result = value / 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Period_min unit convertion
				// 60 min make an hour and 1440 min make a day. For example, 90 min gives 1.5 h,
				// 5400 s and 0.0625 d.
				case Ids.UnitId.Period_min:
					switch (targetUnit)
					{
						case Ids.UnitId.Period_min:
							break;
						case Ids.UnitId.Period_d:
							result = value / 1440;
							break;
						case Ids.UnitId.Period_h:
							result = value / 60;
							break;
						case Ids.UnitId.Period_s:
							result = value * 60;
							break;
						case Ids.UnitId.Period_ms:
							result = value * 60000;
							break;
						case Ids.UnitId.Period_MicroSecond:
							result = value * 6e07;
							break;
						case Ids.UnitId.Period_kh:
							// 60000 min make a kilohour, since 60 times 1000 h. For example,
							// 120000 min gives 2 kh.
							result = value / 60000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Period_s unit convertion
				// For example, 3600 s gives 1 h, 60 min, 3.6e6 ms and 0.001 kh.
				case Ids.UnitId.Period_s:
					switch (targetUnit)
					{
						case Ids.UnitId.Period_s:
							break;
						case Ids.UnitId.Period_d:
							result = value / 86400;
							break;
						case Ids.UnitId.Period_h:
							result = value / 3600;
							break;
						case Ids.UnitId.Period_min:
							result = value / 60;
							break;
						case Ids.UnitId.Period_ms:
							result = value * 1000;
							break;
						case Ids.UnitId.Period_MicroSecond:
							result = value * 1e06;
							break;
						case Ids.UnitId.Period_kh:
							// 3600000 s per kilohour is 3600 s per hour times 1000 h.
							result = value / 3600000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Period_ms unit convertion
				// For example, 90000 ms gives 90 s, 1.5 min and 9e7 µs.
				case Ids.UnitId.Period_ms:
					switch (targetUnit)
					{
						case Ids.UnitId.Period_ms:
							break;
						case Ids.UnitId.Period_d:
							result = value / 8.64e07;
							break;
						case Ids.UnitId.Period_h:
							result = value / 3.6e06;
							break;
						case Ids.UnitId.Period_min:
							result = value / 60000;
							break;
						case Ids.UnitId.Period_s:
							result = value / 1000;
							break;
						case Ids.UnitId.Period_MicroSecond:
							result = value * 1000;
							break;
						case Ids.UnitId.Period_kh:
							// The literal 3600000000 is too large for int, so C# types it as uint.
							// It widens to double in the division because value is a double, so no
							// integer arithmetic takes place.
							result = value / 3600000000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Period_MicroSecond unit convertion
				// A microsecond is a thousandth of a millisecond. For example, 3.6e09 µs gives 1 h
				// and 6e07 µs gives 1 min.
				case Ids.UnitId.Period_MicroSecond:
					switch (targetUnit)
					{
						case Ids.UnitId.Period_MicroSecond:
							break;
						case Ids.UnitId.Period_d:
							result = value / 8.64e10;
							break;
						case Ids.UnitId.Period_h:
							result = value / 3.6e09;
							break;
						case Ids.UnitId.Period_min:
							result = value / 6e07;
							break;
						case Ids.UnitId.Period_s:
							result = value / 1e06;
							break;
						case Ids.UnitId.Period_ms:
							result = value / 1000;
							break;
						case Ids.UnitId.Period_kh:
							// 3600000000000 does not fit in uint, so C# types the literal as long.
							// The division is still done in double because value is a double.
							result = value / 3600000000000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Period_kh unit convertion
				// A kilohour is 1000 h, as service lives are given.
				case Ids.UnitId.Period_kh:
					switch (targetUnit)
					{
						case Ids.UnitId.Period_kh:
							break;
						case Ids.UnitId.Period_d:
							// Dividing by 0.024 is the same as multiplying by about 41.67 days per
							// kilohour. For example, 1.2 kh gives 50 d.
							result = value / 0.024;
							break;
						case Ids.UnitId.Period_h:
							result = value * 1000;
							break;
						case Ids.UnitId.Period_min:
							result = value * 60000;
							break;
						case Ids.UnitId.Period_s:
							result = value * 3600000;
							break;
						case Ids.UnitId.Period_ms:
							// The literal is typed uint and then widened to double. For example,
							// 0.5 kh gives 1.8e9 ms and 1800000 s.
							result = value * 3600000000;
							break;
						case Ids.UnitId.Period_MicroSecond:
							result = value * 3600000000000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Percentage_Percent unit convertion
				// Percent and Thousandth differ by a factor of 10, so 2.5 % gives 25 thousandths.
				// No other unit of this family is listed, so any other target throws.
				case Ids.UnitId.Percentage_Percent:
					switch (targetUnit)
					{
						case Ids.UnitId.Percentage_Percent:
							break;
						case Ids.UnitId.Percentage_Thousandth:
							result = value * 10;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Percentage_Thousandth unit convertion
				case Ids.UnitId.Percentage_Thousandth:
					switch (targetUnit)
					{
						case Ids.UnitId.Percentage_Thousandth:
							break;
						case Ids.UnitId.Percentage_Percent:
							// For example, 25 thousandths give 2.5 %.
							result = value / 10;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Power_MW unit convertion
				// Power steps by 1000 from MW down to mW, and horsepower is the one non-metric
				// unit. 1341.02208959503 hp per MW is 1e6 W divided by 745.69987158227 W per hp.
				// Each hp branch below uses the same figure, shifted by a power of ten.
				case Ids.UnitId.Power_MW:
					switch (targetUnit)
					{
						case Ids.UnitId.Power_MW:
							break;
						case Ids.UnitId.Power_kW:
							result = value * 1000;
							break;
						case Ids.UnitId.Power_W:
							result = value * 1e06;
							break;
						case Ids.UnitId.Power_mW:
							result = value * 1e09;
							break;
						case Ids.UnitId.Power_hp:
							result = value * 1341.02208959503;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Power_kW unit convertion
				case Ids.UnitId.Power_kW:
					switch (targetUnit)
					{
						case Ids.UnitId.Power_kW:
							break;
						case Ids.UnitId.Power_MW:
							result = value / 1000;
							break;
						case Ids.UnitId.Power_W:
							result = value * 1000;
							break;
						case Ids.UnitId.Power_mW:
							result = value * 1e06;
							break;
						case Ids.UnitId.Power_hp:
							// kW to hp uses 1.34102208959503 hp per kW. For example, 75 kW gives
							// about 100.58 hp.
							result = value * 1.34102208959503;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Power_W unit convertion
				// The watt is the base unit of the power family. For example, 1500 W gives 1.5 kW,
				// 0.0015 MW and 1.5e6 mW.
				case Ids.UnitId.Power_W:
					switch (targetUnit)
					{
						case Ids.UnitId.Power_W:
							break;
						case Ids.UnitId.Power_MW:
							result = value / 1e06;
							break;
						case Ids.UnitId.Power_kW:
							result = value / 1000;
							break;
						case Ids.UnitId.Power_mW:
							result = value * 1000;
							break;
						case Ids.UnitId.Power_hp:
							// Dividing by the watts in one hp turns 1491.4 W into about 2 hp.
							result = value / 745.69987158227;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Power_mW unit convertion
				case Ids.UnitId.Power_mW:
					switch (targetUnit)
					{
						case Ids.UnitId.Power_mW:
							break;
						case Ids.UnitId.Power_MW:
							result = value / 1e09;
							break;
						case Ids.UnitId.Power_kW:
							result = value / 1e06;
							break;
						case Ids.UnitId.Power_W:
							result = value / 1000;
							break;
						case Ids.UnitId.Power_hp:
							// 745699.87158227 mW per hp is the watt figure times 1000.
							result = value / 745699.87158227;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Power_hp unit convertion
				// Mechanical horsepower, 550 ft·lbf/s or about 745.7 W.
				case Ids.UnitId.Power_hp:
					switch (targetUnit)
					{
						case Ids.UnitId.Power_hp:
							break;
						case Ids.UnitId.Power_MW:
							result = value / 1341.02208959503;
							break;
						case Ids.UnitId.Power_kW:
							// 0.74569987158227 kW per hp is the watt figure divided by 1000. For
							// example, 100 hp gives about 74.57 kW and 0.0746 MW.
							result = value * 0.74569987158227;
							break;
						case Ids.UnitId.Power_W:
							result = value * 745.69987158227;
							break;
						case Ids.UnitId.Power_mW:
							result = value * 745699.87158227;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Voltage_MV unit convertion
				// Voltage lists only MV, kV and V, so any other target throws. For example, 0.011
				// MV gives 11 kV and 11000 V.
				case Ids.UnitId.Voltage_MV:
					switch (targetUnit)
					{
						case Ids.UnitId.Voltage_MV:
							break;
						case Ids.UnitId.Voltage_kV:
							result = value * 1000;
							break;
						case Ids.UnitId.Voltage_V:
							result = value * 1e06;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Voltage_kV unit convertion
				case Ids.UnitId.Voltage_kV:
					switch (targetUnit)
					{
						case Ids.UnitId.Voltage_kV:
							break;
						case Ids.UnitId.Voltage_MV:
							result = value / 1000;
							break;
						case Ids.UnitId.Voltage_V:
							result = value * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Voltage_V unit convertion
				// For example, 400 V gives 0.4 kV and 0.0004 MV.
				case Ids.UnitId.Voltage_V:
					switch (targetUnit)
					{
						case Ids.UnitId.Voltage_V:
							break;
						case Ids.UnitId.Voltage_MV:
							result = value / 1e06;
							break;
						case Ids.UnitId.Voltage_kV:
							result = value / 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Frequency_MHz unit convertion
				// Frequency lists only MHz, kHz and Hz, each 1000 apart. For example, 0.05 MHz
				// gives 50 kHz and 50000 Hz.
				case Ids.UnitId.Frequency_MHz:
					switch (targetUnit)
					{
						case Ids.UnitId.Frequency_MHz:
							break;
						case Ids.UnitId.Frequency_kHz:
							result = value * 1000;
							break;
						case Ids.UnitId.Frequency_Hz:
							result = value * 1e06;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Frequency_kHz unit convertion
				case Ids.UnitId.Frequency_kHz:
					switch (targetUnit)
					{
						case Ids.UnitId.Frequency_kHz:
							break;
						case Ids.UnitId.Frequency_MHz:
							result = value / 1000;
							break;
						case Ids.UnitId.Frequency_Hz:
							result = value * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Frequency_Hz unit convertion
				// For example, 50 Hz gives 0.05 kHz and 5e-5 MHz.
				case Ids.UnitId.Frequency_Hz:
					switch (targetUnit)
					{
						case Ids.UnitId.Frequency_Hz:
							break;
						case Ids.UnitId.Frequency_MHz:
							result = value / 1e06;
							break;
						case Ids.UnitId.Frequency_kHz:
							result = value / 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Force_MN unit convertion
				// Force lists only MN, kN and N. For example, 0.0025 MN gives 2.5 kN and 2500 N.
				case Ids.UnitId.Force_MN:
					switch (targetUnit)
					{
						case Ids.UnitId.Force_MN:
							break;
						case Ids.UnitId.Force_kN:
							result = value * 1000;
							break;
						case Ids.UnitId.Force_N:
							result = value * 1e06;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Force_kN unit convertion
				case Ids.UnitId.Force_kN:
					switch (targetUnit)
					{
						case Ids.UnitId.Force_kN:
							break;
						case Ids.UnitId.Force_MN:
							result = value / 1000;
							break;
						case Ids.UnitId.Force_N:
							result = value * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Force_N unit convertion
				// For example, 2500 N gives 2.5 kN and 0.0025 MN.
				case Ids.UnitId.Force_N:
					switch (targetUnit)
					{
						case Ids.UnitId.Force_N:
							break;
						case Ids.UnitId.Force_MN:
							result = value / 1e06;
							break;
						case Ids.UnitId.Force_kN:
							result = value / 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region PlaneAngle_Revolution unit convertion
				// One revolution is 2π rad, 360°, 21600 angular minutes and 1.296e06 angular
				// seconds, where 1.296e06 is 360 × 60 × 60.
				case Ids.UnitId.PlaneAngle_Revolution:
					switch (targetUnit)
					{
						case Ids.UnitId.PlaneAngle_Revolution:
							break;
						case Ids.UnitId.PlaneAngle_Radiant:
							// The expression is evaluated left to right as (value × 2) × π. For
							// example, 0.25 revolution gives π/2, about 1.5708 rad.
							result = value * 2 * Math.PI;
							break;
						case Ids.UnitId.PlaneAngle_Degrees:
							result = value * 360;
							break;
						case Ids.UnitId.PlaneAngle_AngularMinute:
							result = value * 21600;
							break;
						case Ids.UnitId.PlaneAngle_AngularSecond:
							result = value * 1.296e06;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region PlaneAngle_Radiant unit convertion
				// The radian factors go through Math.PI, so their results are rounded doubles. For
				// example, π rad gives 0.5 revolution and 180°.
				case Ids.UnitId.PlaneAngle_Radiant:
					switch (targetUnit)
					{
						case Ids.UnitId.PlaneAngle_Radiant:
							break;
						case Ids.UnitId.PlaneAngle_Revolution:
							// The parentheses make the divisor 2π. Without them, value / 2 *
							// Math.PI would multiply by π instead of dividing by it.
							result = value / (2 * Math.PI);
							break;
						case Ids.UnitId.PlaneAngle_Degrees:
							result = value * 180 / Math.PI;
							break;
						case Ids.UnitId.PlaneAngle_AngularMinute:
							// 10800 is 180 × 60 angular minutes per π rad. For example, π/2 rad
							// gives 5400.
							result = value * 10800 / Math.PI;
							break;
						case Ids.UnitId.PlaneAngle_AngularSecond:
							// 648000 is 180 × 3600 angular seconds per π rad.
							result = value * 648000 / Math.PI;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region PlaneAngle_Degrees unit convertion
				// For example, 90° gives 0.25 revolution, π/2 rad, 5400 angular minutes and 324000
				// angular seconds.
				case Ids.UnitId.PlaneAngle_Degrees:
					switch (targetUnit)
					{
						case Ids.UnitId.PlaneAngle_Degrees:
							break;
						case Ids.UnitId.PlaneAngle_Revolution:
							result = value / 360;
							break;
						case Ids.UnitId.PlaneAngle_Radiant:
							result = value * Math.PI / 180;
							break;
						case Ids.UnitId.PlaneAngle_AngularMinute:
							result = value * 60;
							break;
						case Ids.UnitId.PlaneAngle_AngularSecond:
							result = value * 3600;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region PlaneAngle_AngularMinute unit convertion
				// 21600 angular minutes make a revolution. For example, 30 angular minutes give
				// 0.5° and 1800 angular seconds.
				case Ids.UnitId.PlaneAngle_AngularMinute:
					switch (targetUnit)
					{
						case Ids.UnitId.PlaneAngle_AngularMinute:
							break;
						case Ids.UnitId.PlaneAngle_Revolution:
							result = value / 21600;
							break;
						case Ids.UnitId.PlaneAngle_Radiant:
							result = value * Math.PI / 10800;
							break;
						case Ids.UnitId.PlaneAngle_Degrees:
							result = value / 60;
							break;
						case Ids.UnitId.PlaneAngle_AngularSecond:
							result = value * 60;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region PlaneAngle_AngularSecond unit convertion
				// 3600 angular seconds make a degree and 1.296e06 make a revolution. For example,
				// 7200 angular seconds give 2° and 120 angular minutes.
				case Ids.UnitId.PlaneAngle_AngularSecond:
					switch (targetUnit)
					{
						case Ids.UnitId.PlaneAngle_AngularSecond:
							break;
						case Ids.UnitId.PlaneAngle_Revolution:
							result = value / 1.296e06;
							break;
						case Ids.UnitId.PlaneAngle_Radiant:
							result = value * Math.PI / 648000;
							break;
						case Ids.UnitId.PlaneAngle_Degrees:
							result = value / 3600;
							break;
						case Ids.UnitId.PlaneAngle_AngularMinute:
							result = value / 60;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Pressure_hPa unit convertion
				// Pressure lists only hPa, Pa and mbar. For example, 1013.25 hPa gives 101325 Pa.
				case Ids.UnitId.Pressure_hPa:
					switch (targetUnit)
					{
						case Ids.UnitId.Pressure_hPa:
							break;
						case Ids.UnitId.Pressure_Pa:
							result = value * 100;
							break;
						// This target takes the identity path: result keeps the input, so 1013.25
						// hPa stays 1013.25.
						case Ids.UnitId.Pressure_mbar:
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Pressure_Pa unit convertion
				case Ids.UnitId.Pressure_Pa:
					switch (targetUnit)
					{
						case Ids.UnitId.Pressure_Pa:
							break;
						case Ids.UnitId.Pressure_hPa:
							result = value / 100;
							break;
						// Pa to mbar divides by 100, exactly as Pa to hPa does. For example,
						// 101325 Pa gives 1013.25 for both targets.
						case Ids.UnitId.Pressure_mbar:
							result = value / 100;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Pressure_mbar unit convertion
				// A millibar is 100 Pa, the same as a hectopascal.
				case Ids.UnitId.Pressure_mbar:
					switch (targetUnit)
					{
						case Ids.UnitId.Pressure_mbar:
							break;
						// Like the hPa-to-mbar branch, this one leaves result equal to the input.
						case Ids.UnitId.Pressure_hPa:
							break;
						case Ids.UnitId.Pressure_Pa:
							result = value * 100;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Energy_MJ unit convertion
				// Energy steps by 1000 through MJ, kJ, J and mJ. For example, 0.5 MJ gives 500 kJ,
				// 5e5 J and 5e8 mJ.
				case Ids.UnitId.Energy_MJ:
					switch (targetUnit)
					{
						case Ids.UnitId.Energy_MJ:
							break;
						case Ids.UnitId.Energy_kJ:
							result = value * 1000;
							break;
						case Ids.UnitId.Energy_J:
							result = value * 1e06;
							break;
						case Ids.UnitId.Energy_mJ:
							result = value * 1e09;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Energy_kJ unit convertion
				case Ids.UnitId.Energy_kJ:
					switch (targetUnit)
					{
						case Ids.UnitId.Energy_kJ:
							break;
						case Ids.UnitId.Energy_MJ:
							result = value / 1000;
							break;
						case Ids.UnitId.Energy_J:
							result = value * 1000;
							break;
						case Ids.UnitId.Energy_mJ:
							result = value * 1e06;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Energy_J unit convertion
				// For example, 2500 J gives 2.5 kJ, 0.0025 MJ and 2.5e6 mJ.
				case Ids.UnitId.Energy_J:
					switch (targetUnit)
					{
						case Ids.UnitId.Energy_J:
							break;
						case Ids.UnitId.Energy_MJ:
							result = value / 1e06;
							break;
						case Ids.UnitId.Energy_kJ:
							result = value / 1000;
							break;
						case Ids.UnitId.Energy_mJ:
							result = value * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Energy_mJ unit convertion
				case Ids.UnitId.Energy_mJ:
					switch (targetUnit)
					{
						case Ids.UnitId.Energy_mJ:
							break;
						case Ids.UnitId.Energy_MJ:
							result = value / 1e09;
							break;
						case Ids.UnitId.Energy_kJ:
							result = value / 1e06;
							break;
						case Ids.UnitId.Energy_J:
							result = value / 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Capacity_kF unit convertion
				// Capacity covers six units, kF down to pF, each 1000 apart, so kF to pF
				// multiplies by 1e15. For example, 1 kF gives 1e15 pF.
				case Ids.UnitId.Capacity_kF:
					switch (targetUnit)
					{
						case Ids.UnitId.Capacity_kF:
							break;
						case Ids.UnitId.Capacity_F:
							result = value * 1000;
							break;
						case Ids.UnitId.Capacity_mF:
							result = value * 1e06;
							break;
						case Ids.UnitId.Capacity_MicroFarad:
							result = value * 1e09;
							break;
						case Ids.UnitId.Capacity_nF:
							result = value * 1e12;
							break;
						case Ids.UnitId.Capacity_pF:
							result = value * 1e15;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Capacity_F unit convertion
				// For example, 0.001 F gives 1 mF, 1000 µF, 1e6 nF and 1e9 pF.
				case Ids.UnitId.Capacity_F:
					switch (targetUnit)
					{
						case Ids.UnitId.Capacity_F:
							break;
						case Ids.UnitId.Capacity_kF:
							result = value / 1000;
							break;
						case Ids.UnitId.Capacity_mF:
							result = value * 1000;
							break;
						case Ids.UnitId.Capacity_MicroFarad:
							result = value * 1e06;
							break;
						case Ids.UnitId.Capacity_nF:
							result = value * 1e09;
							break;
						case Ids.UnitId.Capacity_pF:
							result = value * 1e12;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Capacity_mF unit convertion
				case Ids.UnitId.Capacity_mF:
					switch (targetUnit)
					{
						case Ids.UnitId.Capacity_mF:
							break;
						case Ids.UnitId.Capacity_kF:
							result = value / 1e06;
							break;
						case Ids.UnitId.Capacity_F:
							result = value / 1000;
							break;
						case Ids.UnitId.Capacity_MicroFarad:
							result = value * 1000;
							break;
						case Ids.UnitId.Capacity_nF:
							result = value * 1e06;
							break;
						case Ids.UnitId.Capacity_pF:
							result = value * 1e09;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Capacity_MicroFarad unit convertion
				// For example, 4700 µF gives 4.7 mF, 0.0047 F, 4.7e6 nF and 4.7e9 pF.
				case Ids.UnitId.Capacity_MicroFarad:
					switch (targetUnit)
					{
						case Ids.UnitId.Capacity_MicroFarad:
							break;
						case Ids.UnitId.Capacity_kF:
							result = value / 1e09;
							break;
						case Ids.UnitId.Capacity_F:
							result = value / 1e06;
							break;
						case Ids.UnitId.Capacity_mF:
							result = value / 1000;
							break;
						case Ids.UnitId.Capacity_nF:
							result = value * 1000;
							break;
						case Ids.UnitId.Capacity_pF:
							result = value * 1e06;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Capacity_nF unit convertion
				// For example, 100 nF gives 0.1 µF, 1e5 pF and 1e-7 F.
				case Ids.UnitId.Capacity_nF:
					switch (targetUnit)
					{
						case Ids.UnitId.Capacity_nF:
							break;
						case Ids.UnitId.Capacity_kF:
							result = value / 1e12;
							break;
						case Ids.UnitId.Capacity_F:
							result = value / 1e09;
							break;
						case Ids.UnitId.Capacity_mF:
							result = value / 1e06;
							break;
						case Ids.UnitId.Capacity_MicroFarad:
							result = value / 1000;
							break;
						case Ids.UnitId.Capacity_pF:
							result = value * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Capacity_pF unit convertion
				case Ids.UnitId.Capacity_pF:
					switch (targetUnit)
					{
						case Ids.UnitId.Capacity_pF:
							break;
						case Ids.UnitId.Capacity_kF:
							// Powers of ten up to 1e15 are exact doubles, so only the quotient is
							// rounded. For example, 1e12 pF gives 1 F.
							result = value / 1e15;
							break;
						case Ids.UnitId.Capacity_F:
							result = value / 1e12;
							break;
						case Ids.UnitId.Capacity_mF:
							result = value / 1e09;
							break;
						case Ids.UnitId.Capacity_MicroFarad:
							result = value / 1e06;
							break;
						case Ids.UnitId.Capacity_nF:
							result = value / 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Resistance_MOhm unit convertion
				// Resistance steps by 1000 through MOhm, kOhm, Ohm and mOhm. For example, 0.0047
				// MOhm gives 4.7 kOhm, 4700 Ohm and 4.7e6 mOhm.
				case Ids.UnitId.Resistance_MOhm:
					switch (targetUnit)
					{
						case Ids.UnitId.Resistance_MOhm:
							break;
						case Ids.UnitId.Resistance_kOhm:
							result = value * 1000;
							break;
						case Ids.UnitId.Resistance_Ohm:
							result = value * 1e06;
							break;
						case Ids.UnitId.Resistance_mOhm:
							result = value * 1e09;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Resistance_kOhm unit convertion
				case Ids.UnitId.Resistance_kOhm:
					switch (targetUnit)
					{
						case Ids.UnitId.Resistance_kOhm:
							break;
						case Ids.UnitId.Resistance_MOhm:
							result = value / 1000;
							break;
						case Ids.UnitId.Resistance_Ohm:
							result = value * 1000;
							break;
						case Ids.UnitId.Resistance_mOhm:
							result = value * 1e06;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Resistance_Ohm unit convertion
				// For example, 4700 Ohm gives 4.7 kOhm, 0.0047 MOhm and 4.7e6 mOhm.
				case Ids.UnitId.Resistance_Ohm:
					switch (targetUnit)
					{
						case Ids.UnitId.Resistance_Ohm:
							break;
						case Ids.UnitId.Resistance_MOhm:
							result = value / 1e06;
							break;
						case Ids.UnitId.Resistance_kOhm:
							result = value / 1000;
							break;
						case Ids.UnitId.Resistance_mOhm:
							result = value * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Resistance_mOhm unit convertion
				case Ids.UnitId.Resistance_mOhm:
					switch (targetUnit)
					{
						case Ids.UnitId.Resistance_mOhm:
							break;
						case Ids.UnitId.Resistance_MOhm:
							result = value / 1e09;
							break;
						case Ids.UnitId.Resistance_kOhm:
							result = value / 1e06;
							break;
						case Ids.UnitId.Resistance_Ohm:
							result = value / 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region MagneticFluxDensity_kT unit convertion
				// Magnetic flux density steps by 1000 through kT, T, mT and µT. For example,
				// 0.0005 kT gives 0.5 T, 500 mT and 5e5 µT.
				case Ids.UnitId.MagneticFluxDensity_kT:
					switch (targetUnit)
					{
						case Ids.UnitId.MagneticFluxDensity_kT:
							break;
						case Ids.UnitId.MagneticFluxDensity_T:
							result = value * 1000;
							break;
						case Ids.UnitId.MagneticFluxDensity_mT:
							result = value * 1e06;
							break;
						case Ids.UnitId.MagneticFluxDensity_MicroTesla:
							result = value * 1e09;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region MagneticFluxDensity_T unit convertion
				case Ids.UnitId.MagneticFluxDensity_T:
					switch (targetUnit)
					{
						case Ids.UnitId.MagneticFluxDensity_T:
							break;
						case Ids.UnitId.MagneticFluxDensity_kT:
							result = value / 1000;
							break;
						case Ids.UnitId.MagneticFluxDensity_mT:
							result = value * 1000;
							break;
						case Ids.UnitId.MagneticFluxDensity_MicroTesla:
							result = value * 1e06;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region MagneticFluxDensity_mT unit convertion
				// For example, 500 mT gives 0.5 T and 5e5 µT.
				case Ids.UnitId.MagneticFluxDensity_mT:
					switch (targetUnit)
					{
						case Ids.UnitId.MagneticFluxDensity_mT:
							break;
						case Ids.UnitId.MagneticFluxDensity_kT:
							result = value / 1e06;
							break;
						case Ids.UnitId.MagneticFluxDensity_T:
							result = value / 1000;
							break;
						case Ids.UnitId.MagneticFluxDensity_MicroTesla:
							result = value * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region MagneticFluxDensity_MicroTesla unit convertion
				case Ids.UnitId.MagneticFluxDensity_MicroTesla:
					switch (targetUnit)
					{
						case Ids.UnitId.MagneticFluxDensity_MicroTesla:
							break;
						case Ids.UnitId.MagneticFluxDensity_kT:
							result = value / 1e09;
							break;
						case Ids.UnitId.MagneticFluxDensity_T:
							result = value / 1e06;
							break;
						case Ids.UnitId.MagneticFluxDensity_mT:
							result = value / 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Inductance_kH unit convertion
				// Inductance steps by 1000 through kH, H, mH and µH. For example, 2.2e-6 kH gives
				// 0.0022 H, 2.2 mH and 2200 µH.
				case Ids.UnitId.Inductance_kH:
					switch (targetUnit)
					{
						case Ids.UnitId.Inductance_kH:
							break;
						case Ids.UnitId.Inductance_H:
							result = value * 1000;
							break;
						case Ids.UnitId.Inductance_mH:
							result = value * 1e06;
							break;
						case Ids.UnitId.Inductance_MicroHenry:
							result = value * 1e09;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Inductance_H unit convertion
				case Ids.UnitId.Inductance_H:
					switch (targetUnit)
					{
						case Ids.UnitId.Inductance_H:
							break;
						case Ids.UnitId.Inductance_kH:
							result = value / 1000;
							break;
						case Ids.UnitId.Inductance_mH:
							result = value * 1000;
							break;
						case Ids.UnitId.Inductance_MicroHenry:
							result = value * 1e06;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Inductance_mH unit convertion
				// For example, 2.2 mH gives 0.0022 H and 2200 µH.
				case Ids.UnitId.Inductance_mH:
					switch (targetUnit)
					{
						case Ids.UnitId.Inductance_mH:
							break;
						case Ids.UnitId.Inductance_kH:
							result = value / 1e06;
							break;
						case Ids.UnitId.Inductance_H:
							result = value / 1000;
							break;
						case Ids.UnitId.Inductance_MicroHenry:
							result = value * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Inductance_MicroHenry unit convertion
				case Ids.UnitId.Inductance_MicroHenry:
					switch (targetUnit)
					{
						case Ids.UnitId.Inductance_MicroHenry:
							break;
						case Ids.UnitId.Inductance_kH:
							result = value / 1e09;
							break;
						case Ids.UnitId.Inductance_H:
							result = value / 1e06;
							break;
						case Ids.UnitId.Inductance_mH:
							result = value / 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Speed_km_per_h unit convertion
				// Speed factors combine a length step with a time step, applied left to right in
				// the order they are written. km/h is the largest speed unit here.
				case Ids.UnitId.Speed_km_per_h:
					switch (targetUnit)
					{
						case Ids.UnitId.Speed_km_per_h:
							break;
						case Ids.UnitId.Speed_m_per_s:
							// For example, 36 km/h times 1000 divided by 3600 gives 10 m/s.
							result = value * 1000 / 3600;
							break;
						case Ids.UnitId.Speed_m_per_min:
							// The code multiplies by 1000 for metres and divides by 60 for minutes
							// per hour. For example, 60 km/h gives 1000 m/min.
							result = value * 1000 / 60;
							break;
						case Ids.UnitId.Speed_cm_per_s:
							result = value * 100000 / 3600;
							break;
						case Ids.UnitId.Speed_mm_per_s:
							result = value * 1e06 / 3600;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Speed_m_per_s unit convertion
				case Ids.UnitId.Speed_m_per_s:
					switch (targetUnit)
					{
						case Ids.UnitId.Speed_m_per_s:
							break;
						case Ids.UnitId.Speed_km_per_h:
							// The code divides by 1000 first and multiplies by 3600 second; both
							// orders give the same value in exact arithmetic. For example, 10 m/s
							// gives 36 km/h.
							result = value / 1000 * 3600;
							break;
						case Ids.UnitId.Speed_m_per_min:
							result = value * 60;
							break;
						case Ids.UnitId.Speed_cm_per_s:
							result = value * 100;
							break;
						case Ids.UnitId.Speed_mm_per_s:
							result = value * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Speed_m_per_min unit convertion
				case Ids.UnitId.Speed_m_per_min:
					switch (targetUnit)
					{
						case Ids.UnitId.Speed_m_per_min:
							break;
						case Ids.UnitId.Speed_km_per_h:
							// The code divides by 1000 for kilometres and multiplies by 60 for
							// minutes per hour. For example, 1000 m/min gives 60 km/h.
							result = value / 1000 * 60;
							break;
						case Ids.UnitId.Speed_m_per_s:
							result = value / 60;
							break;
						case Ids.UnitId.Speed_cm_per_s:
							// The code multiplies by 100 for centimetres and divides by 60 for
							// seconds. For example, 60 m/min gives 100 cm/s.
							result = value * 100 / 60;
							break;
						case Ids.UnitId.Speed_mm_per_s:
							result = value * 1000 / 60;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Speed_cm_per_s unit convertion
				case Ids.UnitId.Speed_cm_per_s:
					switch (targetUnit)
					{
						case Ids.UnitId.Speed_cm_per_s:
							break;
						case Ids.UnitId.Speed_km_per_h:
							// The code divides by 100000 to go from cm to km and multiplies by
							// 3600 to go from per second to per hour. For example, 1000 cm/s gives
							// 36 km/h.
							result = value / 100000 * 3600;
							break;
						case Ids.UnitId.Speed_m_per_s:
							result = value / 100;
							break;
						case Ids.UnitId.Speed_m_per_min:
							result = value / 100 * 60;
							break;
						case Ids.UnitId.Speed_mm_per_s:
							result = value * 10;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Speed_mm_per_s unit convertion
				case Ids.UnitId.Speed_mm_per_s:
					switch (targetUnit)
					{
						case Ids.UnitId.Speed_mm_per_s:
							break;
						case Ids.UnitId.Speed_km_per_h:
							// For example, 10000 mm/s divided by 1e06 and multiplied by 3600 gives
							// 36 km/h.
							result = value / 1e06 * 3600;
							break;
						case Ids.UnitId.Speed_m_per_s:
							result = value / 1000;
							break;
						case Ids.UnitId.Speed_m_per_min:
							result = value / 1000 * 60;
							break;
						case Ids.UnitId.Speed_cm_per_s:
							result = value / 10;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Acceleration_g unit convertion
				// The g unit connects to the metric units only through GravitationalAcceleration.
				// For example, 2 g gives 19.6133 m/s², 1961.33 cm/s² and 19613.3 mm/s².
				case Ids.UnitId.Acceleration_g:
					switch (targetUnit)
					{
						case Ids.UnitId.Acceleration_g:
							break;
						case Ids.UnitId.Acceleration_m_per_SqrSecond:
							result = value * GravitationalAcceleration;
							break;
						case Ids.UnitId.Acceleration_cm_per_SqrSecond:
							result = value * GravitationalAcceleration * 100;
							break;
						case Ids.UnitId.Acceleration_mm_per_SqrSecond:
							result = value * GravitationalAcceleration * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Acceleration_m_per_SqrSecond unit convertion
				case Ids.UnitId.Acceleration_m_per_SqrSecond:
					switch (targetUnit)
					{
						case Ids.UnitId.Acceleration_m_per_SqrSecond:
							break;
						case Ids.UnitId.Acceleration_g:
							// For example, 9.80665 m/s² gives 1 g.
							result = value / GravitationalAcceleration;
							break;
						case Ids.UnitId.Acceleration_cm_per_SqrSecond:
							result = value * 100;
							break;
						case Ids.UnitId.Acceleration_mm_per_SqrSecond:
							result = value * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Acceleration_cm_per_SqrSecond unit convertion
				case Ids.UnitId.Acceleration_cm_per_SqrSecond:
					switch (targetUnit)
					{
						case Ids.UnitId.Acceleration_cm_per_SqrSecond:
							break;
						case Ids.UnitId.Acceleration_g:
							// The code divides by g and then by 100 to move from cm/s² to m/s².
							// For example, 980.665 cm/s² gives 1 g.
							result = value / GravitationalAcceleration / 100;
							break;
						case Ids.UnitId.Acceleration_m_per_SqrSecond:
							result = value / 100;
							break;
						case Ids.UnitId.Acceleration_mm_per_SqrSecond:
							result = value * 10;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Acceleration_mm_per_SqrSecond unit convertion
				case Ids.UnitId.Acceleration_mm_per_SqrSecond:
					switch (targetUnit)
					{
						case Ids.UnitId.Acceleration_mm_per_SqrSecond:
							break;
						case Ids.UnitId.Acceleration_g:
							// For example, 9806.65 mm/s² divided by 9.80665 and then by 1000 gives
							// 1 g.
							result = value / GravitationalAcceleration / 1000;
							break;
						case Ids.UnitId.Acceleration_m_per_SqrSecond:
							result = value / 1000;
							break;
						case Ids.UnitId.Acceleration_cm_per_SqrSecond:
							result = value / 10;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Jerk_g_per_s unit convertion
				// Jerk follows the acceleration pattern one time derivative higher and uses the
				// same gravity constant. For example, 0.5 g/s gives 4.903325 m/s³ and 490.3325
				// cm/s³.
				case Ids.UnitId.Jerk_g_per_s:
					switch (targetUnit)
					{
						case Ids.UnitId.Jerk_g_per_s:
							break;
						case Ids.UnitId.Jerk_m_per_CubSecond:
							result = value * GravitationalAcceleration;
							break;
						case Ids.UnitId.Jerk_cm_per_CubSecond:
							result = value * GravitationalAcceleration * 100;
							break;
						case Ids.UnitId.Jerk_mm_per_CubSecond:
							result = value * GravitationalAcceleration * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Jerk_m_per_CubSecond unit convertion
				case Ids.UnitId.Jerk_m_per_CubSecond:
					switch (targetUnit)
					{
						case Ids.UnitId.Jerk_m_per_CubSecond:
							break;
						case Ids.UnitId.Jerk_g_per_s:
							result = value / GravitationalAcceleration;
							break;
						case Ids.UnitId.Jerk_cm_per_CubSecond:
							result = value * 100;
							break;
						case Ids.UnitId.Jerk_mm_per_CubSecond:
							result = value * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Jerk_cm_per_CubSecond unit convertion
				case Ids.UnitId.Jerk_cm_per_CubSecond:
					switch (targetUnit)
					{
						case Ids.UnitId.Jerk_cm_per_CubSecond:
							break;
						case Ids.UnitId.Jerk_g_per_s:
							// For example, 980.665 cm/s³ gives 1 g/s.
							result = value / GravitationalAcceleration / 100;
							break;
						case Ids.UnitId.Jerk_m_per_CubSecond:
							result = value / 100;
							break;
						case Ids.UnitId.Jerk_mm_per_CubSecond:
							result = value * 10;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Jerk_mm_per_CubSecond unit convertion
				case Ids.UnitId.Jerk_mm_per_CubSecond:
					switch (targetUnit)
					{
						case Ids.UnitId.Jerk_mm_per_CubSecond:
							break;
						case Ids.UnitId.Jerk_g_per_s:
							// For example, 9806.65 mm/s³ gives 1 g/s.
							result = value / GravitationalAcceleration / 1000;
							break;
						case Ids.UnitId.Jerk_m_per_CubSecond:
							result = value / 1000;
							break;
						case Ids.UnitId.Jerk_cm_per_CubSecond:
							result = value / 10;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region RotationalSpeed_h unit convertion
				// Going from h to min divides by 60 and from h to s divides by 3600, which treats
				// these units as counts per hour, per minute and per second. For example, 120 per
				// h gives 2 per min.
				case Ids.UnitId.RotationalSpeed_h:
					switch (targetUnit)
					{
						case Ids.UnitId.RotationalSpeed_h:
							break;
						case Ids.UnitId.RotationalSpeed_min:
							result = value / 60;
							break;
						case Ids.UnitId.RotationalSpeed_s:
							result = value / 3600;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region RotationalSpeed_min unit convertion
				// min to h multiplies by 60, so 2 per min gives 120 per h. min to s divides by 60,
				// so 120 per min gives 2 per s.
				case Ids.UnitId.RotationalSpeed_min:
					switch (targetUnit)
					{
						case Ids.UnitId.RotationalSpeed_min:
							break;
						case Ids.UnitId.RotationalSpeed_h:
							result = value * 60;
							break;
						case Ids.UnitId.RotationalSpeed_s:
							result = value / 60;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region RotationalSpeed_s unit convertion
				// For example, 1 per s gives 60 per min and 3600 per h.
				case Ids.UnitId.RotationalSpeed_s:
					switch (targetUnit)
					{
						case Ids.UnitId.RotationalSpeed_s:
							break;
						case Ids.UnitId.RotationalSpeed_h:
							result = value * 3600;
							break;
						case Ids.UnitId.RotationalSpeed_min:
							result = value * 60;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region AngularVelocity_Rotations_per_s unit convertion
				// One rotation per second is 2π rad/s, 360 °/s and 60 rotations per minute. For
				// example, 0.5 rotations per second gives π rad/s.
				case Ids.UnitId.AngularVelocity_Rotations_per_s:
					switch (targetUnit)
					{
						case Ids.UnitId.AngularVelocity_Rotations_per_s:
							break;
						case Ids.UnitId.AngularVelocity_rad_per_s:
							result = value * 2 * Math.PI;
							break;
						case Ids.UnitId.AngularVelocity_Degrees_per_s:
							result = value * 360;
							break;
						case Ids.UnitId.AngularVelocity_Rotations_per_min:
							result = value * 60;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region AngularVelocity_rad_per_s unit convertion
				case Ids.UnitId.AngularVelocity_rad_per_s:
					switch (targetUnit)
					{
						case Ids.UnitId.AngularVelocity_rad_per_s:
							break;
						case Ids.UnitId.AngularVelocity_Rotations_per_s:
							result = value / (2 * Math.PI);
							break;
						case Ids.UnitId.AngularVelocity_Degrees_per_s:
							result = value * 180 / Math.PI;
							break;
						case Ids.UnitId.AngularVelocity_Rotations_per_min:
							// 30/π comes from 60 s per minute divided by 2π rad per rotation. For
							// example, π rad/s gives 30 rotations per minute.
							result = value * 30 / Math.PI;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region AngularVelocity_Degrees_per_s unit convertion
				case Ids.UnitId.AngularVelocity_Degrees_per_s:
					switch (targetUnit)
					{
						case Ids.UnitId.AngularVelocity_Degrees_per_s:
							break;
						case Ids.UnitId.AngularVelocity_Rotations_per_s:
							result = value / 360;
							break;
						case Ids.UnitId.AngularVelocity_rad_per_s:
							result = value * Math.PI / 180;
							break;
						case Ids.UnitId.AngularVelocity_Rotations_per_min:
							// Multiplying by 60/360 reduces to dividing by 6. For example, 360 °/s
							// gives 60 rotations per minute.
							result = value / 6;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region AngularVelocity_Rotations_per_min unit convertion
				case Ids.UnitId.AngularVelocity_Rotations_per_min:
					switch (targetUnit)
					{
						case Ids.UnitId.AngularVelocity_Rotations_per_min:
							break;
						case Ids.UnitId.AngularVelocity_Rotations_per_s:
							result = value / 60;
							break;
						case Ids.UnitId.AngularVelocity_rad_per_s:
							// π/30 is the reciprocal of the rad-to-rpm factor. For example, 60
							// rotations per minute gives 2π rad/s.
							result = value * Math.PI / 30;
							break;
						case Ids.UnitId.AngularVelocity_Degrees_per_s:
							result = value * 6;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region AngularAcceleration_Rotations_per_SqrSecond unit convertion
				// Angular acceleration uses the same factors as angular velocity, with "rotations
				// per minute per second" in the place of rotations per minute. For example, 1
				// rotation/s² gives 2π rad/s² and 60.
				case Ids.UnitId.AngularAcceleration_Rotations_per_SqrSecond:
					switch (targetUnit)
					{
						case Ids.UnitId.AngularAcceleration_Rotations_per_SqrSecond:
							break;
						case Ids.UnitId.AngularAcceleration_rad_per_SqrSecond:
							result = value * 2 * Math.PI;
							break;
						case Ids.UnitId.AngularAcceleration_Degrees_per_SqrSecond:
							result = value * 360;
							break;
						case Ids.UnitId.AngularAcceleration_Rotations_per_min_per_s:
							result = value * 60;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region AngularAcceleration_rad_per_SqrSecond unit convertion
				case Ids.UnitId.AngularAcceleration_rad_per_SqrSecond:
					switch (targetUnit)
					{
						case Ids.UnitId.AngularAcceleration_rad_per_SqrSecond:
							break;
						case Ids.UnitId.AngularAcceleration_Rotations_per_SqrSecond:
							result = value / (2 * Math.PI);
							break;
						case Ids.UnitId.AngularAcceleration_Degrees_per_SqrSecond:
							result = value * 180 / Math.PI;
							break;
						case Ids.UnitId.AngularAcceleration_Rotations_per_min_per_s:
							result = value * 30 / Math.PI;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region AngularAcceleration_Degrees_per_SqrSecond unit convertion
				case Ids.UnitId.AngularAcceleration_Degrees_per_SqrSecond:
					switch (targetUnit)
					{
						case Ids.UnitId.AngularAcceleration_Degrees_per_SqrSecond:
							break;
						case Ids.UnitId.AngularAcceleration_Rotations_per_SqrSecond:
							result = value / 360;
							break;
						case Ids.UnitId.AngularAcceleration_rad_per_SqrSecond:
							result = value * Math.PI / 180;
							break;
						case Ids.UnitId.AngularAcceleration_Rotations_per_min_per_s:
							// For example, 360 °/s² gives 1 rotation/s² and 60 rotations per
							// minute per second.
							result = value / 6;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region AngularAcceleration_Rotations_per_min_per_s unit convertion
				case Ids.UnitId.AngularAcceleration_Rotations_per_min_per_s:
					switch (targetUnit)
					{
						case Ids.UnitId.AngularAcceleration_Rotations_per_min_per_s:
							break;
						case Ids.UnitId.AngularAcceleration_Rotations_per_SqrSecond:
							result = value / 60;
							break;
						case Ids.UnitId.AngularAcceleration_rad_per_SqrSecond:
							// The expression is evaluated as ((value × 2) × π) / 60. For example,
							// 60 rotations per minute per second gives 2π rad/s².
							result = value * 2 * Math.PI / 60;
							break;
						case Ids.UnitId.AngularAcceleration_Degrees_per_SqrSecond:
							result = value * 6;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Density_kg_per_CubCentiMeter unit convertion
				// kg/cm³ is the largest density unit here. 1 kg/cm³ is 1000 kg/dm³ or g/cm³, 1e6
				// kg/m³ or g/dm³, and 1e9 g/m³.
				case Ids.UnitId.Density_kg_per_CubCentiMeter:
					switch (targetUnit)
					{
						case Ids.UnitId.Density_kg_per_CubCentiMeter:
							break;
						// The two stacked labels share one factor because kg/dm³ and g/cm³ have
						// the same numeric value for any density.
						case Ids.UnitId.Density_kg_per_CubDeciMeter:
						case Ids.UnitId.Density_g_per_CubCentiMeter:
							result = value * 1000;
							break;
						case Ids.UnitId.Density_kg_per_CubMeter:
						case Ids.UnitId.Density_g_per_CubDeciMeter:
							result = value * 1e06;
							break;
						case Ids.UnitId.Density_g_per_CubMeter:
							result = value * 1e09;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Density_kg_per_CubDeciMeter unit convertion
				// Both members of an equal pair enter this one branch, so they convert identically
				// to every target.
				case Ids.UnitId.Density_kg_per_CubDeciMeter:
				case Ids.UnitId.Density_g_per_CubCentiMeter:
					switch (targetUnit)
					{
						// Converting within the pair, in either direction or to itself, leaves the
						// value unchanged. For example, 7.8 g/cm³ stays 7.8 as kg/dm³.
						case Ids.UnitId.Density_kg_per_CubDeciMeter:
							break;
						case Ids.UnitId.Density_g_per_CubCentiMeter:
							break;
						case Ids.UnitId.Density_kg_per_CubCentiMeter:
							result = value / 1000;
							break;
						case Ids.UnitId.Density_kg_per_CubMeter:
						case Ids.UnitId.Density_g_per_CubDeciMeter:
							result = value * 1000;
							break;
						case Ids.UnitId.Density_g_per_CubMeter:
							result = value * 1e06;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Density_kg_per_CubMeter unit convertion
				// kg/m³ and g/dm³ form the second equal pair and share this branch. For example,
				// 7800 kg/m³ gives 7.8 g/cm³, 0.0078 kg/cm³ and 7.8e6 g/m³.
				case Ids.UnitId.Density_kg_per_CubMeter:
				case Ids.UnitId.Density_g_per_CubDeciMeter:
					switch (targetUnit)
					{
						case Ids.UnitId.Density_kg_per_CubMeter:
							break;
						case Ids.UnitId.Density_g_per_CubDeciMeter:
							break;
						case Ids.UnitId.Density_kg_per_CubCentiMeter:
							result = value / 1e06;
							break;
						case Ids.UnitId.Density_kg_per_CubDeciMeter:
						case Ids.UnitId.Density_g_per_CubCentiMeter:
							result = value / 1000;
							break;
						case Ids.UnitId.Density_g_per_CubMeter:
							result = value * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Density_g_per_CubMeter unit convertion
				// For example, 1e9 g/m³ gives 1 kg/cm³, 1000 kg/dm³ and 1e6 kg/m³.
				case Ids.UnitId.Density_g_per_CubMeter:
					switch (targetUnit)
					{
						case Ids.UnitId.Density_g_per_CubMeter:
							break;
						case Ids.UnitId.Density_kg_per_CubCentiMeter:
							result = value / 1e09;
							break;
						case Ids.UnitId.Density_kg_per_CubDeciMeter:
						case Ids.UnitId.Density_g_per_CubCentiMeter:
							result = value / 1e06;
							break;
						case Ids.UnitId.Density_kg_per_CubMeter:
						case Ids.UnitId.Density_g_per_CubDeciMeter:
							result = value / 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Torque_kNm unit convertion
				// 737.562149277265 lbf·ft per kNm is 1000 Nm divided by 1.3558179483314 Nm per
				// lbf·ft, so the kNm and Nm branches agree.
				case Ids.UnitId.Torque_kNm:
					switch (targetUnit)
					{
						case Ids.UnitId.Torque_kNm:
							break;
						case Ids.UnitId.Torque_Nm:
							result = value * 1000;
							break;
						case Ids.UnitId.Torque_lbf_ft:
							// For example, 500 kNm gives about 368781 lbf·ft.
							result = value * 737.562149277265;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Torque_Nm unit convertion
				case Ids.UnitId.Torque_Nm:
					switch (targetUnit)
					{
						case Ids.UnitId.Torque_Nm:
							break;
						case Ids.UnitId.Torque_kNm:
							result = value / 1000;
							break;
						case Ids.UnitId.Torque_lbf_ft:
							// For example, 100 Nm gives about 73.76 lbf·ft and 0.1 kNm.
							result = value / 1.3558179483314;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Torque_lbf_ft unit convertion
				// A pound-force foot is about 1.3558 Nm.
				case Ids.UnitId.Torque_lbf_ft:
					switch (targetUnit)
					{
						case Ids.UnitId.Torque_lbf_ft:
							break;
						case Ids.UnitId.Torque_kNm:
							// Dividing by the lbf·ft per kNm factor turns 737.562149277265 lbf·ft
							// into 1 kNm.
							result = value / 737.562149277265;
							break;
						case Ids.UnitId.Torque_Nm:
							result = value * 1.3558179483314;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region MomentOfInertia_kgxSqrMeter unit convertion
				// The metric steps are squares of the length steps, so 1 kg·m² is 100 kg·dm²,
				// 10000 kg·cm² and 1e6 kg·mm². Per kg·m² there are 23.7303604042319 lb·ft² and
				// 3417.1718982094 lb·in². Every other imperial factor in this family is one of
				// these two shifted by a power of ten.
				case Ids.UnitId.MomentOfInertia_kgxSqrMeter:
					switch (targetUnit)
					{
						case Ids.UnitId.MomentOfInertia_kgxSqrMeter:
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrDeciMeter:
							result = value * 100;
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrCentiMeter:
							result = value * 10000;
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrMiliMeter:
							result = value * 1e06;
							break;
						case Ids.UnitId.MomentOfInertia_lb_SqrFoot:
							// For example, 2 kg·m² gives about 47.46 lb·ft².
							result = value * 23.7303604042319;
							break;
						case Ids.UnitId.MomentOfInertia_lb_SqrInch:
							result = value * 3417.1718982094;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region MomentOfInertia_kgxSqrDeciMeter unit convertion
				case Ids.UnitId.MomentOfInertia_kgxSqrDeciMeter:
					switch (targetUnit)
					{
						case Ids.UnitId.MomentOfInertia_kgxSqrDeciMeter:
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrMeter:
							result = value / 100;
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrCentiMeter:
							result = value * 100;
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrMiliMeter:
							result = value * 10000;
							break;
						case Ids.UnitId.MomentOfInertia_lb_SqrFoot:
							// 4.21401100938048 is the kg·dm² in one lb·ft², so dividing turns
							// 42.14 kg·dm² into about 10 lb·ft².
							result = value / 4.21401100938048;
							break;
						case Ids.UnitId.MomentOfInertia_lb_SqrInch:
							result = value * 34.171718982094;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region MomentOfInertia_kgxSqrCentiMeter unit convertion
				case Ids.UnitId.MomentOfInertia_kgxSqrCentiMeter:
					switch (targetUnit)
					{
						case Ids.UnitId.MomentOfInertia_kgxSqrCentiMeter:
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrMeter:
							result = value / 10000;
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrDeciMeter:
							result = value / 100;
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrMiliMeter:
							result = value * 100;
							break;
						case Ids.UnitId.MomentOfInertia_lb_SqrFoot:
							// The kg·cm² per lb·ft² factor is the kg·dm² figure times 100.
							result = value / 421.401100938048;
							break;
						case Ids.UnitId.MomentOfInertia_lb_SqrInch:
							// Dividing turns 29.26396534292 kg·cm² into 10 lb·in².
							result = value / 2.926396534292;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region MomentOfInertia_kgxSqrMiliMeter unit convertion
				case Ids.UnitId.MomentOfInertia_kgxSqrMiliMeter:
					switch (targetUnit)
					{
						case Ids.UnitId.MomentOfInertia_kgxSqrMiliMeter:
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrMeter:
							result = value / 1e06;
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrDeciMeter:
							result = value / 10000;
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrCentiMeter:
							result = value / 100;
							break;
						case Ids.UnitId.MomentOfInertia_lb_SqrFoot:
							result = value / 42140.1100938048;
							break;
						case Ids.UnitId.MomentOfInertia_lb_SqrInch:
							// The mm² factors are the cm² factors times 100. For example,
							// 292.6396534292 kg·mm² gives 1 lb·in².
							result = value / 292.6396534292;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region MomentOfInertia_lb_SqrFoot unit convertion
				// A pound times a square foot is about 0.04214 kgm².
				case Ids.UnitId.MomentOfInertia_lb_SqrFoot:
					switch (targetUnit)
					{
						case Ids.UnitId.MomentOfInertia_lb_SqrFoot:
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrMeter:
							result = value / 23.7303604042319;
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrDeciMeter:
							result = value * 4.21401100938048;
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrCentiMeter:
							result = value * 421.401100938048;
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrMiliMeter:
							result = value * 42140.1100938048;
							break;
						case Ids.UnitId.MomentOfInertia_lb_SqrInch:
							// 144 square inches make a square foot, since 12 × 12.
							result = value * 144;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region MomentOfInertia_lb_SqrInch unit convertion
				// A pound times a square inch is about 2.9264 kgcm².
				case Ids.UnitId.MomentOfInertia_lb_SqrInch:
					switch (targetUnit)
					{
						case Ids.UnitId.MomentOfInertia_lb_SqrInch:
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrMeter:
							result = value / 3417.1718982094;
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrDeciMeter:
							result = value / 34.171718982094;
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrCentiMeter:
							result = value * 2.926396534292;
							break;
						case Ids.UnitId.MomentOfInertia_kgxSqrMiliMeter:
							result = value * 292.6396534292;
							break;
						case Ids.UnitId.MomentOfInertia_lb_SqrFoot:
							// For example, 288 lb·in² gives 2 lb·ft².
							result = value / 144;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Area_SqrMeter unit convertion
				// 1 m² is 10000 cm² and 1e6 mm². For example, 250 mm² gives 2.5 cm² and 0.00025
				// m².
				case Ids.UnitId.Area_SqrMeter:
					switch (targetUnit)
					{
						case Ids.UnitId.Area_SqrMeter:
							break;
						case Ids.UnitId.Area_SqrCentiMeter:
							result = value * 10000;
							break;
						case Ids.UnitId.Area_SqrMiliMeter:
							result = value * 1e06;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Area_SqrCentiMeter unit convertion
				case Ids.UnitId.Area_SqrCentiMeter:
					switch (targetUnit)
					{
						case Ids.UnitId.Area_SqrCentiMeter:
							break;
						case Ids.UnitId.Area_SqrMeter:
							result = value / 10000;
							break;
						case Ids.UnitId.Area_SqrMiliMeter:
							result = value * 100;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region Area_SqrMiliMeter unit convertion
				case Ids.UnitId.Area_SqrMiliMeter:
					switch (targetUnit)
					{
						case Ids.UnitId.Area_SqrMiliMeter:
							break;
						case Ids.UnitId.Area_SqrMeter:
							result = value / 1e06;
							break;
						case Ids.UnitId.Area_SqrCentiMeter:
							result = value / 100;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region ConveyorMass_t_per_m unit convertion
				// Mass per length combines a mass step with a length step. Per t/m there are 1000
				// kg/m, 10 kg/cm, 1e6 g/m and 1e04 g/cm.
				case Ids.UnitId.ConveyorMass_t_per_m:
					switch (targetUnit)
					{
						case Ids.UnitId.ConveyorMass_t_per_m:
							break;
						case Ids.UnitId.ConveyorMass_kg_per_m:
							result = value * 1000;
							break;
						case Ids.UnitId.ConveyorMass_kg_per_cm:
							// The code multiplies by 1000 for t to kg and divides by 100 because a
							// centimetre is a hundredth of a metre. For example, 3 t/m gives 30
							// kg/cm.
							result = value * 10;
							break;
						case Ids.UnitId.ConveyorMass_g_per_m:
							result = value * 1e06;
							break;
						case Ids.UnitId.ConveyorMass_g_per_cm:
							// t/m to g/cm is 1e6 divided by 100, which is 1e04. For example, 0.5
							// t/m gives 5000 g/cm.
							result = value * 1e04;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region ConveyorMass_kg_per_m unit convertion
				case Ids.UnitId.ConveyorMass_kg_per_m:
					switch (targetUnit)
					{
						case Ids.UnitId.ConveyorMass_kg_per_m:
							break;
						case Ids.UnitId.ConveyorMass_t_per_m:
							result = value / 1000;
							break;
						case Ids.UnitId.ConveyorMass_kg_per_cm:
							result = value / 100;
							break;
						case Ids.UnitId.ConveyorMass_g_per_m:
							result = value * 1000;
							break;
						case Ids.UnitId.ConveyorMass_g_per_cm:
							result = value * 10;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region ConveyorMass_kg_per_cm unit convertion
				// For example, 1 kg/cm gives 100 kg/m and 0.1 t/m.
				case Ids.UnitId.ConveyorMass_kg_per_cm:
					switch (targetUnit)
					{
						case Ids.UnitId.ConveyorMass_kg_per_cm:
							break;
						case Ids.UnitId.ConveyorMass_t_per_m:
							result = value / 10;
							break;
						case Ids.UnitId.ConveyorMass_kg_per_m:
							result = value * 100;
							break;
						case Ids.UnitId.ConveyorMass_g_per_m:
							// kg/cm to g/m multiplies by 1000 for the mass and by 100 for the
							// length, which gives 100000.
							result = value * 100000;
							break;
						case Ids.UnitId.ConveyorMass_g_per_cm:
							result = value * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region ConveyorMass_g_per_m unit convertion
				case Ids.UnitId.ConveyorMass_g_per_m:
					switch (targetUnit)
					{
						case Ids.UnitId.ConveyorMass_g_per_m:
							break;
						case Ids.UnitId.ConveyorMass_t_per_m:
							result = value / 1e06;
							break;
						case Ids.UnitId.ConveyorMass_kg_per_m:
							result = value / 1000;
							break;
						case Ids.UnitId.ConveyorMass_kg_per_cm:
							result = value / 100000;
							break;
						case Ids.UnitId.ConveyorMass_g_per_cm:
							result = value / 100;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region ConveyorMass_g_per_cm unit convertion
				case Ids.UnitId.ConveyorMass_g_per_cm:
					switch (targetUnit)
					{
						case Ids.UnitId.ConveyorMass_g_per_cm:
							break;
						case Ids.UnitId.ConveyorMass_t_per_m:
							result = value / 1e04;
							break;
						case Ids.UnitId.ConveyorMass_kg_per_m:
							result = value / 10;
							break;
						case Ids.UnitId.ConveyorMass_kg_per_cm:
							result = value / 1000;
							break;
						case Ids.UnitId.ConveyorMass_g_per_m:
							result = value * 100;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region FlowRate_CubMeter_per_s unit convertion
				// Flow rate combines 1000 L per m³ with time steps of 60 and 3600. 1 m³/s is 60
				// m³/min, 3600 m³/h, 1000 L/s, 60000 L/min and 3.6e6 L/h.
				case Ids.UnitId.FlowRate_CubMeter_per_s:
					switch (targetUnit)
					{
						case Ids.UnitId.FlowRate_CubMeter_per_s:
							break;
						case Ids.UnitId.FlowRate_CubMeter_per_min:
							result = value * 60;
							break;
						case Ids.UnitId.FlowRate_Liter_per_s:
							result = value * 1000;
							break;
						case Ids.UnitId.FlowRate_CubMeter_per_h:
							result = value * 3600;
							break;
						case Ids.UnitId.FlowRate_Liter_per_min:
							result = value * 60000;
							break;
						case Ids.UnitId.FlowRate_Liter_per_h:
							result = value * 3.6e06;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region FlowRate_CubMeter_per_min unit convertion
				case Ids.UnitId.FlowRate_CubMeter_per_min:
					switch (targetUnit)
					{
						case Ids.UnitId.FlowRate_CubMeter_per_min:
							break;
						case Ids.UnitId.FlowRate_CubMeter_per_s:
							result = value / 60;
							break;
						case Ids.UnitId.FlowRate_Liter_per_s:
							// The code multiplies by 1000 L per m³ and divides by 60 s. For
							// example, 6 m³/min gives 100 L/s.
							result = value * 1000 / 60;
							break;
						case Ids.UnitId.FlowRate_CubMeter_per_h:
							result = value * 60;
							break;
						case Ids.UnitId.FlowRate_Liter_per_min:
							result = value * 1000;
							break;
						case Ids.UnitId.FlowRate_Liter_per_h:
							result = value * 60000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region FlowRate_Liter_per_s unit convertion
				case Ids.UnitId.FlowRate_Liter_per_s:
					switch (targetUnit)
					{
						case Ids.UnitId.FlowRate_Liter_per_s:
							break;
						case Ids.UnitId.FlowRate_CubMeter_per_s:
							result = value / 1000;
							break;
						case Ids.UnitId.FlowRate_CubMeter_per_min:
							// 1 L/s is 0.001 m³ each second, or 0.06 m³ each minute. For example,
							// 50 L/s gives 3 m³/min.
							result = value * 0.06;
							break;
						case Ids.UnitId.FlowRate_CubMeter_per_h:
							result = value * 3.6;
							break;
						case Ids.UnitId.FlowRate_Liter_per_min:
							result = value * 60;
							break;
						case Ids.UnitId.FlowRate_Liter_per_h:
							result = value * 3600;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region FlowRate_CubMeter_per_h unit convertion
				case Ids.UnitId.FlowRate_CubMeter_per_h:
					switch (targetUnit)
					{
						case Ids.UnitId.FlowRate_CubMeter_per_h:
							break;
						case Ids.UnitId.FlowRate_CubMeter_per_s:
							result = value / 3600;
							break;
						case Ids.UnitId.FlowRate_CubMeter_per_min:
							result = value / 60;
							break;
						case Ids.UnitId.FlowRate_Liter_per_s:
							// For example, 36 m³/h times 1000 divided by 3600 gives 10 L/s.
							result = value * 1000 / 3600;
							break;
						case Ids.UnitId.FlowRate_Liter_per_min:
							result = value * 1000 / 60;
							break;
						case Ids.UnitId.FlowRate_Liter_per_h:
							result = value * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region FlowRate_Liter_per_min unit convertion
				case Ids.UnitId.FlowRate_Liter_per_min:
					switch (targetUnit)
					{
						case Ids.UnitId.FlowRate_Liter_per_min:
							break;
						case Ids.UnitId.FlowRate_CubMeter_per_s:
							result = value / 60000;
							break;
						case Ids.UnitId.FlowRate_CubMeter_per_min:
							result = value / 1000;
							break;
						case Ids.UnitId.FlowRate_Liter_per_s:
							result = value / 60;
							break;
						case Ids.UnitId.FlowRate_CubMeter_per_h:
							// L/min to m³/h divides by 1000 and multiplies by 60, which is 0.06.
							// For example, 500 L/min gives 30 m³/h.
							result = value * 0.06;
							break;
						case Ids.UnitId.FlowRate_Liter_per_h:
							result = value * 60;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region FlowRate_Liter_per_h unit convertion
				case Ids.UnitId.FlowRate_Liter_per_h:
					switch (targetUnit)
					{
						case Ids.UnitId.FlowRate_Liter_per_h:
							break;
						case Ids.UnitId.FlowRate_CubMeter_per_s:
							// For example, 3.6e06 L/h gives 1 m³/s.
							result = value / 3.6e06;
							break;
						case Ids.UnitId.FlowRate_CubMeter_per_min:
							result = value / 60000;
							break;
						case Ids.UnitId.FlowRate_Liter_per_s:
							result = value / 3600;
							break;
						case Ids.UnitId.FlowRate_CubMeter_per_h:
							result = value / 1000;
							break;
						case Ids.UnitId.FlowRate_Liter_per_min:
							result = value / 60;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region ForcePerMass_N_per_kg unit convertion
				// Only N/kg and N/t are listed, 1000 apart. For example, 9.81 N/kg gives 9810 N/t.
				case Ids.UnitId.ForcePerMass_N_per_kg:
					switch (targetUnit)
					{
						case Ids.UnitId.ForcePerMass_N_per_kg:
							break;
						case Ids.UnitId.ForcePerMass_N_per_t:
							result = value * 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region ForcePerMass_N_per_t unit convertion
				case Ids.UnitId.ForcePerMass_N_per_t:
					switch (targetUnit)
					{
						case Ids.UnitId.ForcePerMass_N_per_t:
							break;
						case Ids.UnitId.ForcePerMass_N_per_kg:
							result = value / 1000;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region MemorySize_Bit unit convertion
				// Memory sizes use steps of 1024 from the byte upward and 8 bits per byte. Results
				// are doubles, so 20 bits gives 2.5 bytes.
				case Ids.UnitId.MemorySize_Bit:
					switch (targetUnit)
					{
						case Ids.UnitId.MemorySize_Bit:
							break;
						case Ids.UnitId.MemorySize_Byte:
							result = value / 8;
							break;
						case Ids.UnitId.MemorySize_KB:
							// 8192 is 8 × 1024 bits per KB.
							result = value / 8192;
							break;
						case Ids.UnitId.MemorySize_MB:
							result = value / 8388608;
							break;
						case Ids.UnitId.MemorySize_GB:
							// 8589934592 is 8 × 1024³. The literal exceeds uint, so C# types it as
							// long, and it widens to double for the division.
							result = value / 8589934592;
							break;
						case Ids.UnitId.MemorySize_TB:
							// The .0 suffix makes the divisor a double literal, 8 × 1024⁴.
							result = value / 8796093022208.0;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region MemorySize_Byte unit convertion
				case Ids.UnitId.MemorySize_Byte:
					switch (targetUnit)
					{
						case Ids.UnitId.MemorySize_Byte:
							break;
						case Ids.UnitId.MemorySize_Bit:
							result = value * 8;
							break;
						case Ids.UnitId.MemorySize_KB:
							result = value / 1024;
							break;
						case Ids.UnitId.MemorySize_MB:
							result = value / 1048576;
							break;
						case Ids.UnitId.MemorySize_GB:
							result = value / 1073741824;
							break;
						case Ids.UnitId.MemorySize_TB:
							// 1099511627776.0 is 1024⁴ bytes per TB.
							result = value / 1099511627776.0;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region MemorySize_KB unit convertion
				case Ids.UnitId.MemorySize_KB:
					switch (targetUnit)
					{
						case Ids.UnitId.MemorySize_KB:
							break;
						case Ids.UnitId.MemorySize_Bit:
							// value is a double and comes first in the product, so every step is
							// double arithmetic. For example, 2 KB gives 16384 bits.
							result = value * 8 * 1024;
							break;
						case Ids.UnitId.MemorySize_Byte:
							result = value * 1024;
							break;
						case Ids.UnitId.MemorySize_MB:
							result = value / 1024;
							break;
						case Ids.UnitId.MemorySize_GB:
							result = value / 1048576;
							break;
						case Ids.UnitId.MemorySize_TB:
							result = value / 1073741824;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region MemorySize_MB unit convertion
				case Ids.UnitId.MemorySize_MB:
					switch (targetUnit)
					{
						case Ids.UnitId.MemorySize_MB:
							break;
						case Ids.UnitId.MemorySize_Bit:
							result = value * 8 * 1024 * 1024;
							break;
						case Ids.UnitId.MemorySize_Byte:
							result = value * 1024 * 1024;
							break;
						case Ids.UnitId.MemorySize_KB:
							result = value * 1024;
							break;
						case Ids.UnitId.MemorySize_GB:
							result = value / 1024;
							break;
						case Ids.UnitId.MemorySize_TB:
							result = value / 1048576;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region MemorySize_GB unit convertion
				case Ids.UnitId.MemorySize_GB:
					switch (targetUnit)
					{
						case Ids.UnitId.MemorySize_GB:
							break;
						case Ids.UnitId.MemorySize_Bit:
							// Because the double value comes first, the left-to-right product
							// never enters int arithmetic. 8 × 1024³ on its own would exceed
							// int.MaxValue. For example, 1 GB gives 8589934592 bits.
							result = value * 8 * 1024 * 1024 * 1024;
							break;
						case Ids.UnitId.MemorySize_Byte:
							result = value * 1024 * 1024 * 1024;
							break;
						case Ids.UnitId.MemorySize_KB:
							result = value * 1024 * 1024;
							break;
						case Ids.UnitId.MemorySize_MB:
							result = value * 1024;
							break;
						case Ids.UnitId.MemorySize_TB:
							result = value / 1024;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region MemorySize_TB unit convertion
				case Ids.UnitId.MemorySize_TB:
					switch (targetUnit)
					{
						case Ids.UnitId.MemorySize_TB:
							break;
						case Ids.UnitId.MemorySize_Bit:
							// For example, 1 TB gives 8796093022208 bits, the same number as the
							// divisor in the bit branch.
							result = value * 8 * 1024 * 1024 * 1024 * 1024;
							break;
						case Ids.UnitId.MemorySize_Byte:
							result = value * 1024 * 1024 * 1024 * 1024;
							break;
						case Ids.UnitId.MemorySize_KB:
							result = value * 1024 * 1024 * 1024;
							break;
						case Ids.UnitId.MemorySize_MB:
							result = value * 1024 * 1024;
							break;
						case Ids.UnitId.MemorySize_GB:
							result = value * 1024;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region AngularJerk_Degrees_per_CubSecond unit convertion
				// Angular jerk uses the angular factors again: 360° and 2π rad per rotation, and
				// 60 for the per-minute unit. For example, 180 °/s³ gives π rad/s³, 0.5
				// rotation/s³ and 30.
				case Ids.UnitId.AngularJerk_Degrees_per_CubSecond:
					switch (targetUnit)
					{
						case Ids.UnitId.AngularJerk_Degrees_per_CubSecond:
							break;
						case Ids.UnitId.AngularJerk_rad_per_CubSecond:
							result = value * Math.PI / 180;
							break;
						case Ids.UnitId.AngularJerk_Rotations_per_CubSecond:
							result = value / 360;
							break;
						// Multiplying by 60/360 reduces to dividing by 6. For example, 36 °/s³
						// gives 6.
						case Ids.UnitId.AngularJerk_Rotations_per_min_per_SqrSecond:
							result = value / 6;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region AngularJerk_rad_per_CubSecond unit convertion
				case Ids.UnitId.AngularJerk_rad_per_CubSecond:
					switch (targetUnit)
					{
						case Ids.UnitId.AngularJerk_rad_per_CubSecond:
							break;
						case Ids.UnitId.AngularJerk_Degrees_per_CubSecond:
							result = value * 180 / Math.PI;
							break;
						case Ids.UnitId.AngularJerk_Rotations_per_CubSecond:
							result = value / (2 * Math.PI);
							break;
						case Ids.UnitId.AngularJerk_Rotations_per_min_per_SqrSecond:
							// This uses the same 30/π as angular velocity. For example, π rad/s³
							// gives 30.
							result = value * 30 / Math.PI;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region AngularJerk_Rotations_per_CubSecond unit convertion
				case Ids.UnitId.AngularJerk_Rotations_per_CubSecond:
					switch (targetUnit)
					{
						case Ids.UnitId.AngularJerk_Rotations_per_CubSecond:
							break;
						case Ids.UnitId.AngularJerk_Degrees_per_CubSecond:
							result = value * 360;
							break;
						case Ids.UnitId.AngularJerk_rad_per_CubSecond:
							result = value * 2 * Math.PI;
							break;
						case Ids.UnitId.AngularJerk_Rotations_per_min_per_SqrSecond:
							result = value * 60;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                #region AngularJerk_Rotations_per_min_per_SqrSecond unit convertion
				case Ids.UnitId.AngularJerk_Rotations_per_min_per_SqrSecond:
					switch (targetUnit)
					{
						case Ids.UnitId.AngularJerk_Rotations_per_min_per_SqrSecond:
							break;
						case Ids.UnitId.AngularJerk_Degrees_per_CubSecond:
							result = value * 6;
							break;
						case Ids.UnitId.AngularJerk_rad_per_CubSecond:
							// The expression is evaluated as ((value × 2) × π) / 60. For example,
							// 30 gives π rad/s³.
							result = value * 2 * Math.PI / 60;
							break;
						case Ids.UnitId.AngularJerk_Rotations_per_CubSecond:
							result = value / 60;
							break;
						default:
							throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
					}
					break;
                #endregion
                case Ids.UnitId.TemperatureThermoDynamic_K:
                    break;
                case Ids.UnitId.TemperatureCelsius_Degrees:
                    break;
                // A source id that no case above handles throws here, so it never returns an
                // unconverted number.
                default:
                    throw new ArgumentException($"Unit {sourceUnit.ToString()} not convertable (or forgotten to convert) to unit {targetUnit.ToString()}");
            }

            // Every break leads here, with result holding either the untouched input or the one
            // product or quotient that the chosen branch computed.
            return result;
        }
    }
}
