/*
 * Computes mechanical utilization as an output torque expressed as a percentage of the gearbox's
 * nominal torque, which is looked up in the HydraNennmomente table by type, stage, size and tooth
 * numbers. It shares an AbstractDBConnection with HydraCalc and locks on the same
 * SQLiteConnection. The quick estimate is delegated to a QuickMechUtilization built on that same
 * wrapper. Dispose only sets a flag and releases nothing.
 */
using System.Data.Common;
using System;
using System.Data.SQLite;
using System.Diagnostics.CodeAnalysis;
using HydraCalc.DataModel;
using HydraCalc.QuickMechCalc;

namespace HydraCalc
{
    public class HydraMechAuslastung : IDisposable
    {
        private bool disposedValue;

        private HydraCalc.AbstractDBConnection _conn;
        
        private QuickMechUtilization _quickMechCalc;

        public HydraMechAuslastung(HydraCalc.AbstractDBConnection conn)
        {
            _conn = conn;
            _quickMechCalc = new QuickMechUtilization(_conn);
        }
        
        public SQLiteConnection conn { get => _conn.conn; }

        /// <summary>
        /// Unlike CalcMechanicalUtilizationSizer it does not reject a missing nominal torque:
        /// dividing a positive torque by zero gives positive infinity, and 0 / 0 gives NaN.
        /// Example: 1800 / 2400 * 100 rounds to 75.
        /// </summary>
        public double CalcMechanicalUtilizationDTK(Hydra_GearboxDescriptor gearbox, double maxOutputTorque)
        {
            double a = 0;

            a = ParametersFromSQLWithNominator(gearbox);
            
            var mechUtil = Math.Round(maxOutputTorque / a * 100, 2);

            return mechUtil;
        }

        /// <summary>
        /// Returns 0 when no row matches. A new command is created and disposed on each call, under
        /// the shared connection lock.
        /// </summary>
        internal double ParametersFromSQLWithNominator(Hydra_GearboxDescriptor gearbox)
        {
            double GearboxNominalTorque = 0;

            lock (conn)
            {
                using (SQLiteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "Select GearboxNominalTorque from HydraNennmomente where GearboxType=@GearboxType AND @Gearboxsize=Gearboxsize AND TransmissionRatio_Numerator=@TransmissionRatio_Numerator AND TransmissionRatio_Denominator=@TransmissionRatio_Denominator AND GearboxStage= @GearboxStage";
                    cmd.Parameters.AddWithValue("@GearboxType", gearbox.GearboxType);
                    cmd.Parameters.AddWithValue("@GearboxStage", gearbox.GearboxStage);
                    cmd.Parameters.AddWithValue("@TransmissionRatio_Numerator", gearbox.GearboxTeethNoZ1);
                    cmd.Parameters.AddWithValue("@TransmissionRatio_Denominator", gearbox.GearboxTeethNoZ2);
                    cmd.Parameters.AddWithValue("@Gearboxsize", gearbox.GearboxSize);

                    using (SQLiteDataReader r = cmd.ExecuteReader())
                    {
                        // The query has no LIMIT, so with several matching rows the last one read
                        // wins; the value passes through Convert.ToSingle, so it is reduced to
                        // float precision before widening back to double.
                        while (r.Read())
                        {
                            GearboxNominalTorque = Convert.ToSingle(r[0]);
                        }
                        r.Close();
                    }
                }

                return GearboxNominalTorque;
            }
        }
        
        /// <summary>
        /// Returns the utilization rounded to two decimals together with the nominal torque used;
        /// 3000 against 2400 gives (125, 2400).
        /// </summary>
        public (double, double) CalcMechanicalUtilizationSizer(Hydra_GearboxDescriptor gearbox, double OutputTorque)
        {
            double a = 0;

            a = ParametersFromSQLWithNominator(gearbox);
            //Throws exception, when gearbox data cannot be found in database.
            if(a == 0)
            {
                throw new ENoGearDataFoundMechanicalUtilization(gearbox);
            }
            
            var mechUtil = Math.Round(OutputTorque / a * 100, 2);

            return (mechUtil, a);
        }

        public (double, double) CalcMechanicalUtilizationQuickEstimate(Hydra_GearboxDescriptor gearbox, Hydra_LoadDescriptor load)
        {
            return _quickMechCalc.calcMechUtilizationQuick(gearbox, load);
        }

        /// <summary>
        /// Same lookup as the utilization methods, but a zero result is raised as
        /// ENoGearDataFoundMechanicalUtilization instead of being returned.
        /// </summary>
        public double findGearboxNominalTorque(Hydra_GearboxDescriptor gearbox)
        {
            double nominalTorque = ParametersFromSQLWithNominator(gearbox);

            if(nominalTorque == 0)
            {
                throw new ENoGearDataFoundMechanicalUtilization(gearbox);
            }

            return nominalTorque;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
        }
    }
}
