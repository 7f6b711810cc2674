/*
 * Reduces a load cycle, a list of elements that each give a duration and the speed and torque
 * reached at its end, to effective torque and speed values, and reads per-gearbox parameters from
 * SQLite. Every element is treated as a linear ramp from the previous element's end values, with
 * the first starting from zero speed and torque, so most loops read element j-1 alongside element
 * j. The thermal entry points combine a duration-weighted mean speed with a power-mean torque,
 * then look up Tau for the gearbox. If some stretch of operation lasts longer than a Tau-derived
 * time, the single-element and binned variants replace the averages with that stretch's peak
 * values. The moving-average variant instead keeps the time window with the highest average power.
 * Database reads go through the conn property and lock on that connection.
 */
using static HydraCalc.HydraCalc; // AbstractDBConnection is nested in HydraCalc
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SQLite;
using HydraCalc;
using HydraCalc.DataModel;

namespace HydraCalc
{
    /// <summary>
    /// Class for calculation using HydraCalc Tau method
    /// 
    /// It has been decoupled from the main codebase (Hydra.cs, etc)
    /// in order to allow for alternative calculation methods which might be
    /// run in parallel with the Hydra one or independent of it.
    /// </summary>
    public class HydraTau : IDisposable
    {

        #region fields
        /// <summary>
        /// Query command for the life exponent, created on first use by getLifeExponentCommand and
        /// then reused with new parameter values on every later lookup.
        /// </summary>
        private SQLiteCommand _getLifeExponentCommand;
        #endregion

        /// <summary>
        /// Connection wrapper; its conn member is reached through the conn property, which both the
        /// queries and the locks use.
        /// </summary>
        private AbstractDBConnection _conn;
        #region Konstruktoren
        /// <summary>
        /// Only stores the wrapper; no query runs until a method needs a database value.
        /// </summary>
        public HydraTau(AbstractDBConnection conn)
        {
            _conn = conn;
        }
        #endregion

        /// <summary>
        /// Effektives mechanisches Lastkollektiv berechnen
        /// </summary>
        public (double effMechLoad,double effSpeed) EffectiveLoadMechanical(Hydra_LoadCycle loadCycle)
        {
            double eff_s = 0; //effektive Drehzahl

            double t_ges = 0;

            double t;
            double eff_sh = 0;

            //Berechne Zeit t_ges
            t = getTime(loadCycle.LoadCycle);

            //Berechne effektive mechanische Drehzahl
            eff_s = average_speed(
                loadCycle.LoadCycle, t);

            //Drehmomente herausholen
            double T_abs_max = getMaxOutputTorque(loadCycle.LoadCycle);
            double n_abs_max = getMaxOutputSpeed(loadCycle.LoadCycle);

            //Berechne effektives mechanisches Drehmoment
            double s;
            // Each element ramps from the previous element's end values (zero before the first),
            // so the weight s is the mean speed times the duration and the torque term is the mean
            // of start and end torque.
            for (int j = 0; j < loadCycle.LoadCycle.Count; j++)
            {
                double T_AN = (j > 0) ? loadCycle.LoadCycle[j - 1].EndTorque : 0;

                s = Math.Abs((((j > 0) ? loadCycle.LoadCycle[j - 1].EndSpeed : 0) + loadCycle.LoadCycle[j].EndSpeed) / 2 * loadCycle.LoadCycle[j].Duration);
                t_ges += s;
                // The eighth power makes the sign of the mean torque irrelevant and lets
                // high-torque stretches dominate; t_ges here sums the weights s, not durations.
                eff_sh += s * Math.Pow(((T_AN + loadCycle.LoadCycle[j].EndTorque) / 2), 8);
            }

            // Weighted eighth-power mean, (sum of s·T^8 / sum of s)^0.125; e.g. two weights of 100
            // with mean torques 5 and 10 give ((5^8+10^8)/2)^0.125 ≈ 9.2. If every element has
            // zero mean speed both sums are 0 and the result is NaN.
            return (effMechLoad: Math.Pow(eff_sh / t_ges, 0.125),effSpeed: eff_s);
        }

        /// <summary>
        /// Largest absolute end speed over all elements, 0 for an empty list; end values suffice
        /// because each ramp starts where the previous one ended and the first starts from zero.
        /// </summary>
        public double getMaxOutputSpeed(List<Hydra_LoadCycleElements> loadCycle)
        {
            double maximalDrehzahl = 0;

            for (int j = 0; j < loadCycle.Count; j++)
            {
                if ( Math.Abs(loadCycle[j].EndSpeed) > maximalDrehzahl)
                {
                    maximalDrehzahl = Math.Abs(loadCycle[j].EndSpeed);
                }
            }
            return maximalDrehzahl;
        }
        /// <summary>
        /// Same search over absolute end torque.
        /// </summary>
        public double getMaxOutputTorque(List<Hydra_LoadCycleElements> loadCycle)
        {
            double maximalDrehmoment = 0;

            for (int j = 0; j < loadCycle.Count; j++)
            {

                if (Math.Abs(loadCycle[j].EndTorque) > maximalDrehmoment)
                {
                    maximalDrehmoment = Math.Abs(loadCycle[j].EndTorque);
                }
            }
            return maximalDrehmoment;
        }

        /// <summary>
        /// Effektives thermisches Lastkollektiv berechnen
        /// </summary>
        /// <returns>
        /// effective thermal anticipated output speed
        /// effective thermal anticipated input torque
        /// time
        /// </returns>
        public (double outputTorque, double outputSpeed, double time) EffectiveLoadThermal(Hydra_LoadCycle loadCycle, Hydra_GearboxDescriptor gd)
        {

            double eff_n_th;

            double eff_T2th;

            //Berechne Zeit t_ges
            double time = getTime(loadCycle.LoadCycle);

            // Duration-weighted mean of each element's absolute mean speed.
            eff_n_th = average_speed(loadCycle.LoadCycle, time);

            // Power-mean torque with exponent 1.2, weighted by each element's mean speed times
            // duration (see calcEffOutputTorque).
            eff_T2th = eff_torqueThermal_v1(loadCycle.LoadCycle);

            // Tau is 0 when no row matches the gearbox, which makes hasCritCycle true for any
            // moving element of positive duration.
            double Tau = ParametersFromSqlite(gd);


            // check if a critical operating point with tau=0 at the max output torque exists
            if (hasCritCycle(loadCycle.LoadCycle, Tau))
            {
                // hasCritCycle returning true implies a non-empty list, so the index is valid; the
                // chosen element has the largest mean power overall and need not be the long
                // element that triggered the check.
                int critCycle = crit_OP_pos(loadCycle.LoadCycle);

                double inSpeed= (critCycle > 0) ? loadCycle.LoadCycle[critCycle-1].EndSpeed : 0;

                // The critical element's values replace the averages, each taken as the larger
                // absolute value of its start and end, e.g. a ramp from 40 to -60 yields 60.
                eff_T2th = Math.Max(Math.Abs((critCycle > 0) ? loadCycle.LoadCycle[critCycle-1].EndTorque : 0), Math.Abs(loadCycle.LoadCycle[critCycle].EndTorque));
                eff_n_th = Math.Max(Math.Abs(inSpeed), Math.Abs(loadCycle.LoadCycle[critCycle].EndSpeed));


            }

            return (outputTorque:eff_T2th,outputSpeed:eff_n_th,time:time);

        }

        ///  <summary>
        ///  Berechnet das effektive thermische Lastkollektiv
        /// </summary>
        public double getEffOutputTorqueShaftCalc(List<Hydra_LoadCycleElements> loadCycle, double expGewichtung)
        {
            return calcEffOutputTorque(loadCycle, expGewichtung);
        }
        public double getLifeExponentForShaftEffTorque(Hydra_GearboxDescriptor gear)
        {
            return readLifeExponentForSharfEffTorqueFromDB(gear);

        }

        /// <summary>
        /// Duration-weighted mean speed; the total time is summed inside the private overload.
        /// </summary>
        public double getEffOutputSpeedShaftCalc(List<Hydra_LoadCycleElements> loadCycle)
        {
             return average_speed(loadCycle);
        }

        private double average_speed(List<Hydra_LoadCycleElements> loadCycle)
        {
            double t_ges = getTime(loadCycle);
            return average_speed(loadCycle, t_ges);
        }


        /// <summary>
        /// Differs from EffectiveLoadThermal only in how the critical point is found, via runs of
        /// elements in the same power bin, and in using just the critical element's absolute end
        /// torque and end speed rather than the larger of start and end.
        /// </summary>
        public (double outputTorque, double outputSpeed, double time) EffectiveLoadThermalBinned(Hydra_LoadCycle loadCycle, Hydra_GearboxDescriptor gd)
        {
            double eff_n_th;

            double eff_T2th;

            //Berechne Zeit t_ges
            double time = getTime(loadCycle.LoadCycle);

            eff_n_th = average_speed(loadCycle.LoadCycle, time);

            eff_T2th = eff_torqueThermal_v1(loadCycle.LoadCycle);

            double tau = ParametersFromSqlite(gd);

            // check if a critical operating point with tau=0 at the max output torque exists
            (bool critCycleExists, int critCycle, double critPower, double timeMax) criticalCycleData = CritCycleBinnedCalculation(loadCycle.LoadCycle, tau);
            // critCycle is -1 whenever critCycleExists is false, so this check guards the indexing
            // below.
            if(criticalCycleData.critCycleExists)
            {
                int critCycle = criticalCycleData.critCycle;
                eff_T2th = Math.Abs(loadCycle.LoadCycle[critCycle].EndTorque);
                eff_n_th = Math.Abs(loadCycle.LoadCycle[critCycle].EndSpeed);
            }
            return (outputTorque: eff_T2th, outputSpeed: eff_n_th, time: time);
        }


        /// <summary>
        /// Builds a window of Tau·60/10, capped at the total duration, averages absolute power and
        /// speed over the window ending at each element, and keeps the window with the highest
        /// average power.
        /// </summary>
        public (double momentKvaMax, double speedKvaMax, double dutyTimeS) EffectiveLoadThermalmovingAverage(Hydra_LoadCycle loadCycle, Hydra_GearboxDescriptor gd)
        {
            double dutyTimeS = 0;
            double speedKvaMax = 0;

            dutyTimeS = getTime(loadCycle.LoadCycle);
            // E.g. Tau 5 gives 30; with a total duration of 20 the window shrinks to 20, so it
            // never exceeds the cycle.
            double tauTimeS = Math.Min(ParametersFromSqlite(gd) * 60.0 / 10.0, dutyTimeS);
            var movingAverages = calcmovingAverages(loadCycle.LoadCycle, tauTimeS);
            double movingAverageKvaMax = 0;
            int indexAverageKvaMax = 0;

            // find max of kva + find speed at max kva
            for (int i = 0; i < movingAverages.movingAverageKVA.Length; ++i)
            {
                // Strict comparison keeps the first maximum; if no average is positive the index
                // stays 0.
                if (movingAverages.movingAverageKVA[i] > movingAverageKvaMax)
                {
                    movingAverageKvaMax = movingAverages.movingAverageKVA[i];
                    indexAverageKvaMax = i;
                }
            }
            speedKvaMax = movingAverages.movingAverageSpeed[indexAverageKvaMax];

            // Dividing the average power by the average speed of the same window turns it back
            // into a torque.
            return (momentKvaMax: movingAverageKvaMax/speedKvaMax, speedKvaMax: speedKvaMax, dutyTimeS: dutyTimeS);
        }

        /// <summary>
        /// returns true if a critical operation with tau=0
        /// </summary>
        private bool hasCritCycle(List<Hydra_LoadCycleElements> loadCycle, double Tau)
        {
            // Looks for a single element that alone exceeds the Tau-derived limit while moving:
            // Duration/60 must exceed Tau/10 (Tau 5 needs Duration above 30) and the mean absolute
            // speed must be non-zero; an empty list gives false.
            bool hasCritCycle = false;
            for (int j = 0; j < loadCycle.Count; j++)
            {
                double s = Math.Abs((((j > 0) ? loadCycle[j - 1].EndSpeed : 0) + loadCycle[j].EndSpeed) / 2);

                if (loadCycle[j].Duration / 60 > Tau/10)
                {
                    if (s > 0)
                    {
                        hasCritCycle = true;
                        break;
                    }
                }
            }

            return hasCritCycle;
        }


        /// <summary>
        /// returns true if a critical operation with tau=0
        /// </summary>
        internal (bool critCycleExists, int critCycle, double critPower, double timeMax) CritCycleBinnedCalculation(List<Hydra_LoadCycleElements> loadCycle, double Tau)
        {
            // Finds the highest-power element inside a run of consecutive elements that share a
            // power bin and together last longer than the Tau-derived limit; timeMax is that run's
            // length, extended while later elements stay in its bin.
            bool hasCritCycle = false;
            bool hasCritCycleTime = false;

            int critCycle = -1;
            double critPower = 0;
            double timeMax = 0;

            const int numberOfBins = 10;
            double maxPower = 0;
            for (int i = 0; i < loadCycle.Count; i++)
            {
                double s = PowerInElement(loadCycle, i);
                if( s > maxPower)
                {
                    maxPower = s;
                }
            }
            // Ten equal bins from 0 to the peak end power; a peak of 1000 gives bins of width 100.
            double binSize = maxPower / numberOfBins;

            double currentTime = 0;
            int currentBin = -1;
            for (int i = 0; i < loadCycle.Count; i++)
            {
                double power = PowerInElement(loadCycle, i);
                // With width 100, powers 0 to 99 fall in bin 0 and 250 in bin 2; the peak 1000
                // would compute 10, so the cap puts it in bin 9.
                int bin = (int)Math.Min(Math.Floor(power / binSize), numberOfBins -1);
                // A run continues while consecutive elements stay in one bin; entering another bin
                // restarts the timer from that element and stops extending timeMax.
                if (bin == currentBin)
                {
                    currentTime += loadCycle[i].Duration;
                    if(hasCritCycleTime == true){
                        timeMax = currentTime;
                    }
                }
                else
                {
                    currentBin = bin;
                    currentTime = loadCycle[i].Duration;
                    hasCritCycleTime = false;
                }

                // Bin 0 never counts, so elements below a tenth of the peak power cannot form a
                // critical run.
                if ((bin>0) && ((currentTime / 60) > Tau / 10))
                {
                    hasCritCycle = true;
                    if(power > critPower)
                    {
                        critPower = power;
                        critCycle = i;
                        timeMax = currentTime;
                        hasCritCycleTime = true;
                    }
                }
            }
            return (critCycleExists: hasCritCycle, critCycle: critCycle, critPower: critPower, timeMax: timeMax);
        }



        /// <summary>
        /// For each element i, averages the absolute speed-torque product (linear across each
        /// element) and absolute speed over the window of length windowSize ending at element i's
        /// end time. powerAverage, speedAverage and timeWindow hold sums for elements wholly inside
        /// the window; indexAverage is the element straddling the window start (-1 before any), and
        /// timeAverageStart is that element's end time.
        /// </summary>
        internal (double[] movingAverageKVA, double[] movingAverageSpeed) calcmovingAverages(List<Hydra_LoadCycleElements> loadCycle, double windowSize)
        {
            int indexAverage = -1;
            double timeAverageStart = 0;
            double powerAverage = 0;
            double speedAverage = 0;
            double timeWindow = 0;
            double timeSinceStart = 0;
            double[] movingAverageKVA = new double[loadCycle.Count];
            double[] movingAverageSpeed = new double[loadCycle.Count];

            for (int i = 0; i < loadCycle.Count; i++)
            {
                timeSinceStart += loadCycle[i].Duration;
                double lastT = (i > 0) ? loadCycle[i - 1].EndTorque : 0;
                double lastS = (i > 0) ? loadCycle[i - 1].EndSpeed: 0;

                // An element no longer than the window is added whole; the removal step below
                // drops elements that have slid out.
                if (loadCycle[i].Duration <= windowSize)
                {
                    double addPower = integrateAbs(loadCycle[i].Duration, lastS* lastT, loadCycle[i].EndSpeed* loadCycle[i].EndTorque);
                    double addToruqe = integrateAbs(loadCycle[i].Duration, lastS, loadCycle[i].EndSpeed);
                    powerAverage += addPower;
                    speedAverage += addToruqe;
                    timeWindow += loadCycle[i].Duration;
                }
                else
                {
                    // discard last average, no need to raize power and take all the averaging code at the end:
                    powerAverage = 0;
                    // An element longer than the window can only be partly inside it, so the sums
                    // restart and it becomes the straddling element handled by the partial step.
                    speedAverage = 0;
                    timeWindow = 0;
                    indexAverage = i;
                    timeAverageStart = timeSinceStart;
                }

                int indexTemp = indexAverage;
                double timeAverageTemp = timeAverageStart;
                // Until the elapsed time reaches windowSize nothing is removed, and the sums cover
                // everything from the start.
                if (timeSinceStart >= windowSize)
                {
                    // Advances indexTemp while the next element starts before the window start, so
                    // that element indexTemp ends up straddling the window start. getDuration
                    // returns 0 past either end, which keeps the reads within bounds.
                    while ((timeAverageTemp + windowSize) < timeSinceStart)
                    {
                        if (indexTemp >= i)
                        {
                            break;
                        }
                        indexTemp++;
                        timeAverageTemp += getDuration(loadCycle, indexTemp);
                    }
                    // Elements after the old straddling one up to the new one leave the sums
                    // entirely; the new straddling element is removed too, and its in-window share
                    // is added back by the partial step.
                    while(indexAverage < indexTemp)
                    {
                        indexAverage ++;
                        timeAverageStart += loadCycle[indexAverage].Duration;
                        lastS = (indexAverage > 0) ? loadCycle[indexAverage - 1].EndSpeed : 0;
                        lastT = (indexAverage > 0) ? loadCycle[indexAverage - 1].EndTorque : 0;
                        double newS = loadCycle[indexAverage].EndSpeed;
                        double newT = loadCycle[indexAverage].EndTorque;
                        double removePower = integrateAbs(loadCycle[indexAverage].Duration, lastS * lastT, newS * newT);
                        double removeToruqe = integrateAbs(loadCycle[indexAverage].Duration, lastS, newS);
                        powerAverage -= removePower;
                        speedAverage -= removeToruqe;
                        timeWindow -= loadCycle[indexAverage].Duration;
                    }
                }

                // add part of current cylce:
                double powerpart=0;
                double speedpart = 0;
                if (indexAverage >= 0)
                {
                    lastS = (indexAverage > 0) ? loadCycle[indexAverage - 1].EndSpeed : 0;
                    lastT = (indexAverage > 0) ? loadCycle[indexAverage - 1].EndTorque : 0;
                    double newS = loadCycle[indexAverage].EndSpeed;
                    double newT = loadCycle[indexAverage].EndTorque;
                    // The window covers the last windowSize - timeWindow of the straddling
                    // element, so its start lies partialDuration into it. E.g. window 10,
                    // timeWindow 6, an 8-long ramp from speed 0 to 80: partialDuration 4, partial
                    // speed 40, speed part 240.
                    double partialDuration = loadCycle[indexAverage].Duration - (windowSize - timeWindow);
                    double partialS = interpolateLinear(0, lastS, loadCycle[indexAverage].Duration, newS, partialDuration);
                    double partialT = interpolateLinear(0, lastT, loadCycle[indexAverage].Duration, newT, partialDuration);

                    powerpart = integrateAbs(windowSize - timeWindow, partialS * partialT, newS * newT);
                    speedpart = integrateAbs(windowSize - timeWindow, partialS, newS);

                }
                // calculate moving averages:
                movingAverageKVA[i] = (powerpart+ powerAverage) / windowSize;
                // Sums are divided by windowSize even before that much time has elapsed, so
                // missing time counts as zero: window 10 after one 4-long ramp from 0 to 100 gives
                // 200/10 = 20.
                movingAverageSpeed[i] = (speedpart + speedAverage) / windowSize;

            }
            return (movingAverageKVA, movingAverageSpeed); 
        }

        /// <summary>
        /// Returns 0 for an index outside the list instead of reading it.
        /// </summary>
        internal double getDuration(List<Hydra_LoadCycleElements> loadCycle, int index)
        {
            if( (index < 0) || (index >= loadCycle.Count))
            {
                return 0;
            }
            else
            {
                return loadCycle[index].Duration;
            }
        }

        /// <summary>
        /// Absolute product of end torque and end speed; the element's start values are not used.
        /// </summary>
        internal double PowerInElement(List<Hydra_LoadCycleElements> loadCycle, int index)
        {
            return Math.Abs(loadCycle[index].EndTorque * loadCycle[index].EndSpeed);

        }

        /// <summary>
        /// Berechnet das effektive thermische Lastkollektiv
        /// </summary>
        internal double eff_torqueThermal(List<Hydra_LoadCycleElements> loadCycle)
        {
            // Unlike calcEffOutputTorque, this power mean raises only each element's end torque,
            // not the average of start and end powers; the weight is still mean speed times
            // duration.
            double momentAverage = 0;
            double exp = 1.2;
            double t_ges = 0; double s;


            for (int j = 0; j < loadCycle.Count; j++)
            {
                s = Math.Abs((((j > 0) ? loadCycle[j - 1].EndSpeed : 0) + loadCycle[j].EndSpeed) / 2 * loadCycle[j].Duration);

                momentAverage += s * Math.Pow(Math.Abs(loadCycle[j].EndTorque), exp);
                t_ges += s;
            }
            momentAverage = Math.Pow(momentAverage / t_ges, 1 / exp);
            return momentAverage;
        }

        /// <summary>
        /// Fixed exponent 1.2 for the torque used by both threshold-based thermal entry points.
        /// </summary>
        internal double eff_torqueThermal_v1(List<Hydra_LoadCycleElements> loadCycle)
        {
            double exp = 1.2;
            return calcEffOutputTorque(loadCycle, exp);
        }


        /// <summary>
        /// Calculates the effective continuous output torque = thermal mechanical load
        /// This methods gives good results for both gearbox and the bearing calculations
        /// </summary>
        public static double calcEffOutputTorque(List<Hydra_LoadCycleElements> loadCycle, double gewichtung)
        {

            double Teff_O = 0;
            double totaltimeOfElement = 0; //time of the previous load_cycle_elements
            double Time_load_section = 0;
            for (int j = 0; j < loadCycle.Count; j++)
            {
                double n_A = (j > 0) ? loadCycle[j - 1].EndSpeed : 0;
                double T_A = (j > 0) ? loadCycle[j - 1].EndTorque : 0;
                // Weight per element is the absolute mean speed times duration divided by 60; the
                // division scales numerator and denominator alike and cancels in the ratio.
                totaltimeOfElement = (Math.Abs((n_A + loadCycle[j].EndSpeed) / 2 * loadCycle[j].Duration / 60));

                // Trapezoid of |T|^g between start and end torque.
                Teff_O += totaltimeOfElement * 0.5 * (Math.Pow(Math.Abs(T_A), gewichtung) +
                       Math.Pow(Math.Abs(loadCycle[j].EndTorque), gewichtung));

                Time_load_section += totaltimeOfElement;
            }

            // With g = 1 and one element ramping torque 0 to 10 at mean speed 50 over 60: weight
            // 50, sum 50·5, result 5. Larger g leans toward higher torques; zero total weight
            // gives NaN.
            Teff_O = Math.Pow(Teff_O / Time_load_section, 1 / gewichtung);
            return Teff_O;
        }


        /// <summary>
        /// Same scheme as calcEffOutputTorque applied to speed, so speed appears both in the weight
        /// and in the averaged term.
        /// </summary>
        public static double calcEffOutputSpeed(List<Hydra_LoadCycleElements> loadCycle, double gewichtung)
        {

            double n_eff = 0;
            double totaltimeOfElement = 0; //time of the previous load_cycle_elements
            double Time_load_section = 0;
            for (int j = 0; j < loadCycle.Count; j++)
            {
                double n_elemenent_A = (j > 0) ? loadCycle[j - 1].EndSpeed : 0;

                totaltimeOfElement = (Math.Abs((n_elemenent_A + loadCycle[j].EndSpeed) / 2 * loadCycle[j].Duration / 60));

                n_eff += totaltimeOfElement * 0.5 * (Math.Pow(Math.Abs(n_elemenent_A), gewichtung) +
                       Math.Pow(Math.Abs(loadCycle[j].EndSpeed), gewichtung));

                Time_load_section += totaltimeOfElement;
            }

            n_eff = Math.Pow(n_eff / Time_load_section, 1 / gewichtung);
            return n_eff;
        }

        /// <summary>
        /// returns the integral of abs(x)dx from 0 to length
        /// where x is a functions which is linear between y0 and y1 
        /// and y0(x=0)=y0 and y1(x=length)=y1
        /// </summary>
        /// <param name="length">Length of the integration interval</param>
        /// <param name="y0">value of the function at start of the interval</param>
        /// <param name="y1">value of the function at end of the interval</param>
        private double integrateAbs(double length, double y0, double y1)
        {
            double Returnvalue = 0;
            // Opposite signs mean the line crosses zero at x0, and the integral is the two
            // triangles either side. Both values zero also enter here, since Math.Sign(0) is 0,
            // and give 0.
            if (Math.Sign(y0) == -1 * Math.Sign(y1))
            {
                if (length != 0 && y0 !=0 && y1 !=0)
                {
                    // E.g. length 2, y0 3, y1 -1: x0 = 1.5, triangles 2.25 and 0.25, total 2.5.
                    double x0 = length * y0 / (y0 - y1);
                    Returnvalue = Math.Abs(y0 * x0 * 0.5) + Math.Abs(y1 * (length - x0) * 0.5);
                }
                else
                {
                    Returnvalue = 0;
                }
            }
            else
            {
                // Same sign, or exactly one value zero: the plain trapezoid area.
                Returnvalue = Math.Abs(length * (y0 + y1) * 0.5);
            }
            return Returnvalue;
        }
        private double interpolateLinear(double x0, double y0, double x1, double y1, double x)
        {
            // Equal x0 and x1 return y0 instead of dividing by zero, as happens for zero-duration
            // elements.
            if( x1 != x0)
            {
                return (y0 + (y1 - y0) / (x1 - x0) * (x - x0));
            }
            else
            {
                return (y0);
            }
        }
        /// <summary>
        /// Sum of all durations; 0 for an empty list.
        /// </summary>
        private double getTime(List<Hydra_LoadCycleElements> loadCycle)
        {
            double t_ges = 0;
            foreach (var data in loadCycle)
            {
                t_ges += data.Duration;
            }

            return t_ges;
        }
        /// <summary>
        /// gibt die Operation mit der grössten Leistung (Drehmoment * Drehzahl) zurück (z.B. für Berechnung mit tau=0)
        /// </summary>
        private int crit_OP_pos(List<Hydra_LoadCycleElements> loadCycle)
        {
            // Scores each ramp by mean torque times mean speed; strict comparison keeps the first
            // maximum, and 0 is returned for an empty list or when no element has positive mean
            // power.
            int _returnValue = 0;

            double _P = 0;

            for (int j = 0; j < loadCycle.Count; j++)
            {
                double T_AN = (j > 0) ? loadCycle[j - 1].EndTorque : 0;
                double n_AN = (j > 0) ? loadCycle[j - 1].EndSpeed : 0;
                if (_P < Math.Abs((T_AN + loadCycle[j].EndTorque) / 2 * ((n_AN + loadCycle[j].EndSpeed) / 2)))
                {
                    _P = Math.Abs((T_AN + loadCycle[j].EndTorque) / 2 *
                        ((n_AN + loadCycle[j].EndSpeed) / 2));
                    _returnValue = j;
                }
            }

            return _returnValue;
        }

        /// <summary>
        /// Berechnung der mittleren Abtriebsdrehzahl
        /// </summary>
        /// <param name="loadCycle"></param>
        public static double average_speed(List<Hydra_LoadCycleElements> loadCycle, double time)
        {
            double _t_n_ab = 0;

            for (int j = 0; j < loadCycle.Count; j++)
            {
                double n_AN = (j > 0) ? loadCycle[j - 1].EndSpeed : 0;
                _t_n_ab += loadCycle[j].Duration * Math.Abs((n_AN + loadCycle[j].EndSpeed) / 2);
            }
            // Callers pass the summed durations, giving the duration-weighted mean; a time of 0
            // divides by zero.
            _t_n_ab /= time;
            return _t_n_ab;
        }

        /// <summary>
        /// Reads Tau for the gearbox's type, stage and size with a fresh command per call; if
        /// several rows match the last one read wins, and 0 is returned when none does.
        /// </summary>
        internal double ParametersFromSqlite(Hydra_GearboxDescriptor getriebeData)
        {
            double _tau = 0;
            // Locks on the shared SQLiteConnection object, the same lock taken by
            // readLifeExponentForSharfEffTorqueFromDB.
            lock (conn)
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "Select Tau from HydraTau where GearboxType=@GETRIEBETYP AND GearboxStage=@GETRIEBE_UEBERSETZUNGSTUFE AND GearboxSize=@GearboxSize";
                    cmd.Parameters.AddWithValue("@GETRIEBETYP", getriebeData.GearboxType);
                    cmd.Parameters.AddWithValue("@GETRIEBE_UEBERSETZUNGSTUFE", getriebeData.GearboxStage);
                    cmd.Parameters.AddWithValue("@GearboxSize", getriebeData.GearboxSize);

                    using (SQLiteDataReader DataReader = cmd.ExecuteReader())
                    {

                        while (DataReader.Read())
                        {
                            _tau = Convert.ToDouble(DataReader[0]);
                        }
                        DataReader.Close();
                    }
                }
            }
            return _tau;
        }

        /// <summary>
        /// Builds the command once with typed, value-less parameters; the single instance is
        /// shared, so its values are set and it is executed together inside the lock on conn.
        /// </summary>
        private SQLiteCommand getLifeExponentCommand()
        {
            if (_getLifeExponentCommand == null)
            {
                var cmd = conn.CreateCommand();
                cmd.CommandText = "Select max(mu_p) from Mech_util where mu_gtyp=@mu_gtyp AND mu_stufen=@mu_stufen AND mu_bgr=@mu_bgr";
                cmd.Parameters.Add("@mu_gtyp", System.Data.DbType.String);
                cmd.Parameters.Add("@mu_stufen", System.Data.DbType.String);
                cmd.Parameters.Add("@mu_bgr", System.Data.DbType.Int32);

                _getLifeExponentCommand = cmd;
            }
            return _getLifeExponentCommand;
        }

        /// <summary>
        /// The max aggregate yields one row; a NULL result, when nothing matches, becomes 0.
        /// </summary>
        internal double readLifeExponentForSharfEffTorqueFromDB(Hydra_GearboxDescriptor getriebeData)
        {
            double _p = 0;

            lock (conn)
            {
                var cmd = getLifeExponentCommand();

                cmd.Parameters["@mu_gtyp"].Value = getriebeData.GearboxType;
                cmd.Parameters["@mu_stufen"].Value = getriebeData.GearboxStage;
                cmd.Parameters["@mu_bgr"].Value = getriebeData.GearboxSize;

                using (SQLiteDataReader DataReader = cmd.ExecuteReader())
                {

                    while (DataReader.Read())
                    {
                        _p = ((DataReader[0]) == System.DBNull.Value) ? 0 : Convert.ToDouble(DataReader[0]);
                    }
                    DataReader.Close();
                }
            }
            return _p;
        }

        /// <summary>
        /// conn property
        /// </summary>
        public SQLiteConnection conn
        {
            get
            {
                // Delegates to the wrapper's conn on every access; nothing is cached here.
                return _conn.conn;
            }
        }
        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Only marks the instance disposed; nothing is released and no other member reads the
        /// flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put Clean-Up logic in Dispose (bool disposing) above.
            Dispose(true);
        }
        #endregion
    }
}
