using System.Data.Common;
using System.Data;
using System;
using System.Data.SQLite;
using CommonToolsLib;
using System.Diagnostics.CodeAnalysis;
using HydraCalc.DataModel;
using HydraCalc.QuickMechCalc;

namespace HydraCalc
{
    public class HydraCalc : IDisposable
    {
        /// <summary>
        /// Shared wrapper, possibly also held by HydraMechAuslastung; its SQLiteConnection doubles
        /// as the lock object for every query, so users of the same wrapper run their lookups one
        /// at a time.
        /// </summary>
        private AbstractDBConnection _conn;
        private SQLiteCommand? _getParameterCommand = null;
        private SQLiteCommand? _getParameterCommandWithNumerator = null;
        
        /// <summary>
        /// Holds the open SQLiteConnection; the setter is internal, so only buildDBConnection and
        /// other code in this assembly can attach a connection.
        /// </summary>
        public class AbstractDBConnection : IDisposable
        {
            internal SQLiteConnection conn { get; set; }

            public void Close()
            {
                conn?.Close();
            }

            /// <summary>
            /// Dispose sets conn to null, so a second call does nothing through the
            /// null-conditional calls; any later lock on a HydraCalc.conn read from this wrapper
            /// throws ArgumentNullException.
            /// </summary>
            public void Dispose()
            {
                Close();
                conn?.Dispose();
                conn = null;
            }
        }

        /// <summary>
        /// Static lock shared by all instances; it serializes connection opening, including the
        /// first DBLocator lookup that runs inside it.
        /// </summary>
        private static object dblock = new object();
        private static int _counter = 0;

        private static string DBPassword
        {
            get
            {
                return Passwords.Decode(codedPassword, "<company-key>");
            }
        }

        private static string codedPassword
        {
            get
            {
                return "<coded-password>";
            }
        }

        public HydraCalc(AbstractDBConnection conn)
        {
            _conn = conn;
        }

        /// <summary>
        /// Computes oil sump temperature in the same way as calcOilsumptemperatureWithNumerator:
        /// both look up coefficients by tooth numbers and apply the same extrapolation, adapter
        /// correction and ambient floor.
        /// </summary>
        public double calcOilsumptemperature(Hydra_GearboxDescriptor gearBox, Hydra_LoadDescriptor load)
        {
            double a = 0, b = 0, c = 0, d = 0, e = 0, f = 0;
            double oilSumpTemp = 0;

            double speed = load.GearboxEffektiveInputSpeedThermal;
            double torque = load.GearboxEffektiveOutputTorqueThermal;
            // Speeds up to and including 1000 use regression model 0 and faster speeds use model
            // 1; a NaN speed matches neither branch and keeps model 0.
            int regressionsmodell = 0;

            //Begin decide which regressionmodell is used part 
            if (speed <= 1000)
            {
                regressionsmodell = 0;
            }
            else if (speed > 1000)
            {
                regressionsmodell = 1;
            }
            //End decide which regressionmodell is used part


            (a, b, c, d, e, f) = ParametersFromSQLWithNumerator(gearBox, regressionsmodell);

            //Throws exception, when gearbox data cannot be found in database.
            if(a == 0)
            {
                // The lookup returns all zeros when no row matches, so a zero intercept is taken
                // as missing gear data.
                throw new ENoGearDataFoundThermalUtilization(gearBox);
            }

            //Calculation parameters for calculation modell are not defined for speed values above 3000 min^-1
            //therefore oil sump temperature at speed 2500 and 3000 min^-1 is determined for constant and linearly extrapolate the oil temperature for higher speeds
            if (speed > 3000)
            {
                // Above 3000 the fit is evaluated at 3000 and 2500 and extended along that slope
                // per unit of speed; the f term uses the actual speed in both, so it only shifts
                // the base value. Example: 80 at 3000 and 75 at 2500 with speed 3200 gives 80 + 5
                // / 500 * 200 = 82.
                double oilSumpTempAt3000 = a + b * torque + c * 3000 + d * torque * torque
                                + e * 3000 * 3000 + f * torque * speed + (load.AmbientTemperature - 20);

                double oilTempAt3000  = a + b * torque + c * 2500 + d * torque * torque
                                + e * 2500 * 2500 + f * torque * speed + (load.AmbientTemperature - 20);

                oilSumpTemp = oilSumpTempAt3000 + (oilSumpTempAt3000 - oilTempAt3000) / 500 * (speed - 3000);
            }
            else
            {
                // Quadratic in torque and speed with a mixed term; the last term shifts the fit by
                // ambient minus 20, so an ambient of 35 adds 15 degrees.
                oilSumpTemp = a + b * torque + c * speed + d * torque * torque
                + e * speed * speed + f * torque * speed
                + (load.AmbientTemperature - 20);
            }

            //Correction facor for oil adapter of specific gearboxes.
            //Additional heat is produced by hydrostatic pressure losses inside the oil raiser etc.
            double adapterCorrectionFactor;
            // GearboxAdapterType is compared with enum values cast to int; adapter types not
            // listed get 1, which skips the correction below. The correction is ambient + k *
            // (temp - ambient), so it scales only the rise above ambient: k = 1.12, temp 70,
            // ambient 20 gives 20 + 1.12 * 50 = 76.
            switch (gearBox.GearboxAdapterType)
            {
                case (int)EGearAdapterType.GAC:
                    adapterCorrectionFactor = 1.12;
                    break;
                case (int)EGearAdapterType.VGA:
                    adapterCorrectionFactor = 1.15;
                    break;
                case (int)EGearAdapterType.VLGA:
                    adapterCorrectionFactor = 1.15;
                    break;
                default:
                    adapterCorrectionFactor = 1;
                    break;
            }

            //correction factor for oil sump temperatures of specific gearboxes for adapter back ventilation.
            //Some adapters need larger amounts of cooling oil, resulting in large portion of unused oil at the outlet. 
            //This usually corresponds to additional heat in the oil at the gear sump. 
            if (adapterCorrectionFactor != 1)
                oilSumpTemp = adapterCorrectionFactor * oilSumpTemp + (1 - adapterCorrectionFactor) * load.AmbientTemperature;

            //calculated (adapted) oil sump temperature may not be smaller than ambient temperature
            double oilSumpTemperatureAdapted = Math.Max(oilSumpTemp, load.AmbientTemperature);

            // Result of the ambient floor: a computed 15 degrees at an ambient of 25 is returned
            // as 25.
            return oilSumpTemperatureAdapted;
        }
        
        public double calcOilsumptemperatureWithNumerator(Hydra_GearboxDescriptor gearBox, Hydra_LoadDescriptor load)
        {
            // Throws ENoGearDataFoundThermalUtilization when no coefficient row matches the
            // gearbox and regression model.
            double a = 0, b = 0, c = 0, d = 0, e = 0, f = 0;
            double oilSumpTemp = 0;

            double speed = load.GearboxEffektiveInputSpeedThermal;
            double torque = load.GearboxEffektiveOutputTorqueThermal;
            int regressionsmodell = 0;

            //Begin decide which regressionmodell is used part 
            if (speed <= 1000)
            {
                regressionsmodell = 0;
            }
            else if (speed > 1000)
            {
                regressionsmodell = 1;
            }
            //End decide which regressionmodell is used part

            (a, b, c, d, e, f) = ParametersFromSQLWithNumerator(gearBox, regressionsmodell);

            //Throws exception, when gearbox data cannot be found in database.
            if (a == 0)
            {
                throw new ENoGearDataFoundThermalUtilization(gearBox);
            }

            //Calculation parameters for calculation modell are not defined for speed values above 3000 min^-1
            //therefore oil sump temperature at speed 2500 and 3000 min^-1 is determined for constant and linearly extrapolate the oil temperature for higher speeds
            if (speed > 3000)
            {
                double oilSumpTempAt3000 = a + b * torque + c * 3000 + d * torque * torque
                                + e * 3000 * 3000 + f * torque * speed + (load.AmbientTemperature - 20);

                double oilTempAt3000 = a + b * torque + c * 2500 + d * torque * torque
                                + e * 2500 * 2500 + f * torque * speed + (load.AmbientTemperature - 20);

                oilSumpTemp = oilSumpTempAt3000 + (oilSumpTempAt3000 - oilTempAt3000) / 500 * (speed - 3000);
            }
            else
            {
                oilSumpTemp = a + b * torque + c * speed + d * torque * torque
                + e * speed * speed + f * torque * speed
                + (load.AmbientTemperature - 20);
            }

            //correction factor for oil sump temperatures of specific gearboxes for adapter back ventilation.
            //Some adapters need larger amounts of cooling oil, resulting in large portion of unused oil at the outlet. 
            //This usually corresponds to additional heat in the oil at the gear sump.
            double adapterCorrectionFactor;
            switch (gearBox.GearboxAdapterType)
            {
                case (int)EGearAdapterType.GAC:
                    adapterCorrectionFactor = 1.12;
                    break;
                case (int)EGearAdapterType.VGA:
                    adapterCorrectionFactor = 1.15;
                    break;
                case (int)EGearAdapterType.VLGA:
                    adapterCorrectionFactor = 1.15;
                    break;
                default:
                    adapterCorrectionFactor = 1;
                    break;
            }
            if (adapterCorrectionFactor != 1)
                oilSumpTemp = adapterCorrectionFactor * oilSumpTemp + (1 - adapterCorrectionFactor) * load.AmbientTemperature;

            //calculated (adapted) oil sump temperature may not be smaller than ambient temperature
            double oilSumpTemperatureAdapted = Math.Max(oilSumpTemp, load.AmbientTemperature);

            return oilSumpTemperatureAdapted;
        }
        
        
        /// <summary>
        /// Creates a new keyed connection on every call; the caller owns the returned wrapper and
        /// must dispose it to close the file.
        /// </summary>
        public static AbstractDBConnection buildDBConnection()
        {
            _counter++;
            AbstractDBConnection conn = null;
            
            lock (dblock)
            {
                SQLiteConnection? sqliteConn = new SQLiteConnection();

                // Reading AbsolutePathToDB here, inside the lock, means the first call also runs
                // DBLocator's search and extension setup while serialized.
                sqliteConn.ConnectionString = "Data Source =" + DBLocator.AbsolutePathToDB + ";";
                sqliteConn.Open();

                //pass the password
                using (var cmd = sqliteConn.CreateCommand())
                {
                    cmd.CommandText = "PRAGMA key = " + DBPassword;
                    cmd.ExecuteNonQuery();

                    // A positive cache_size counts pages, so this allows up to 20000 cached pages
                    // for this connection.
                    cmd.CommandText = "PRAGMA cache_size = 20000;"; //Unklar was hier der effekt ist
                    cmd.ExecuteNonQuery();

                    // Setting synchronous to 0 (OFF) lets SQLite hand writes to the operating
                    // system without waiting for them to reach the disk.
                    cmd.CommandText = "PRAGMA synchronous = 0;";  //führt dazu, dass updates nicht synchronisiert werden und daher meist schneller verarbeitetet werden.
                    cmd.ExecuteNonQuery();
                }

                conn = new AbstractDBConnection
                {
                    conn = sqliteConn
                };
            }

            return conn;
        }

        /// <summary>
        /// Returns null once the wrapper has been disposed; every query method locks on this value.
        /// </summary>
        public SQLiteConnection conn { get=>_conn.conn; }
        
        private bool disposedValue;

        /// <summary>
        /// Builds, on first use, a query that matches on the single double column
        /// GearboxTransmissionRatio instead of numerator and denominator tooth counts; parameters
        /// are declared without values and filled in per lookup.
        /// </summary>
        public SQLiteCommand GetParameterCommand
        {
            get 
            {
                if (_getParameterCommand == null)
                {
                    lock (conn)
                    {
                        SQLiteCommand command = conn.CreateCommand();
                        // Parameter names must match the SQL in case (System.Data.SQLite binds them
                        // case-sensitively), hence @Gearboxsize here as in the SQL. LIMIT 1 makes the result arbitrary if the
                        // table holds duplicate rows.
                        command.CommandText = "Select a0,a1,a2,a3,a4,a5 from Hydra where GearboxType=@GearboxType AND @Gearboxsize=Gearboxsize AND GearboxTransmissionRatio=@GearboxTransmissionRatio AND GearboxStage= @GearboxStage AND @Mountingposition=Mountingposition AND @GearboxOil=GearboxOil AND @MotorVentilation=MotorVentilation AND @Regressionsmodell=Regressionsmodell Limit 1";
                        command.Parameters.Add("@GearboxType", DbType.String);
                        command.Parameters.Add("@GearboxStage", DbType.String);
                        command.Parameters.Add("@GearboxTransmissionRatio", DbType.Double);
                        command.Parameters.Add("@Gearboxsize", DbType.Int32);
                        command.Parameters.Add("@GearboxOil", DbType.String);
                        command.Parameters.Add("@Mountingposition", DbType.Int32);
                        command.Parameters.Add("@MotorVentilation", DbType.Int32);
                        command.Parameters.Add("@Regressionsmodell", DbType.Int32);
                        command.CommandType = CommandType.Text;

                        _getParameterCommand = command;
                    }
                }

                return _getParameterCommand;
            }
        }

        /// <summary>
        /// Built once per instance and reused; its parameters are declared here without values and
        /// overwritten by ParametersFromSQLWithNumerator on each call.
        /// </summary>
        public SQLiteCommand GetParameterCommandWithNumerator
        {
            get
            {
                if (_getParameterCommandWithNumerator == null)
                {
                    lock (conn)
                    {
                        SQLiteCommand command = conn.CreateCommand();
                        // LIMIT 1 returns at most one row, and if the table holds duplicate rows
                        // the one returned is arbitrary.
                        command.CommandText = "Select a0,a1,a2,a3,a4,a5 from Hydra where GearboxType=@GearboxType AND @Gearboxsize=Gearboxsize AND TransmissionRatio_Numerator=@TransmissionRatio_Numerator AND TransmissionRatio_Denominator=@TransmissionRatio_Denominator AND GearboxStage= @GearboxStage AND @Mountingposition=Mountingposition AND @GearboxOil=GearboxOil AND @MotorVentilation=MotorVentilation AND @Regressionsmodell=Regressionsmodell Limit 1";
                        command.Parameters.Add("@GearboxType", DbType.String);
                        command.Parameters.Add("@GearboxStage", DbType.String);
                        command.Parameters.Add("@TransmissionRatio_Numerator", DbType.Int32);
                        command.Parameters.Add("@TransmissionRatio_Denominator", DbType.Int32);
                        command.Parameters.Add("@Gearboxsize", DbType.Int32);
                        command.Parameters.Add("@GearboxOil", DbType.String);
                        command.Parameters.Add("@Mountingposition", DbType.Int32);
                        command.Parameters.Add("@MotorVentilation", DbType.Int32);
                        command.Parameters.Add("@Regressionsmodell", DbType.Int32);
                        command.CommandType = CommandType.Text;

                        _getParameterCommandWithNumerator = command;
                    }
                }

                return _getParameterCommandWithNumerator;
            }
        }

        /// <summary>
        /// Returns the six coefficients in the order a0 to a5, or all zeros when no row matches the
        /// gearbox and regression model.
        /// </summary>
        public (double, double, double, double, double, double) ParametersFromSQLWithNumerator(Hydra_GearboxDescriptor gearboxData, int regressionModel)
        {
            // The lock covers both setting the parameter values and reading the result, because
            // the command object and its parameter values are shared by all callers of this
            // instance.
            lock (conn)
            {
                double a = 0;
                double b = 0;
                double c = 0;
                double d = 0;
                double e = 0;
                double f = 0;

                var cmd = this.GetParameterCommandWithNumerator;
                cmd.Parameters["@GearboxType"].Value = gearboxData.GearboxType;
                cmd.Parameters["@GearboxStage"].Value = gearboxData.GearboxStage;
                // Tooth number Z1 is bound as the ratio numerator and Z2 as the denominator.
                cmd.Parameters["@TransmissionRatio_Numerator"].Value = gearboxData.GearboxTeethNoZ1;
                cmd.Parameters["@TransmissionRatio_Denominator"].Value = gearboxData.GearboxTeethNoZ2;
                cmd.Parameters["@Gearboxsize"].Value = gearboxData.GearboxSize;
                cmd.Parameters["@GearboxOil"].Value = gearboxData.GearboxOilType;
                cmd.Parameters["@Mountingposition"].Value = gearboxData.MountingPosition;
                cmd.Parameters["@MotorVentilation"].Value = gearboxData.MotorVentilation;
                cmd.Parameters["@Regressionsmodell"].Value = regressionModel;

                using (SQLiteDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        a = Convert.ToDouble(r[0]);
                        b = Convert.ToDouble(r[1]);
                        c = Convert.ToDouble(r[2]);
                        d = Convert.ToDouble(r[3]);
                        e = Convert.ToDouble(r[4]);
                        f = Convert.ToDouble(r[5]);

                    }
                    r.Close();
                }

                return (a, b, c, d, e, f);
            }
        }
        
        /// <summary>
        /// Utilization is the sump temperature as a percentage of the oil's limit: 72 degrees with
        /// a limit of 90 gives 80, while CLP-ISO-PAO-VG68 (limit 60) at 72 gives 120, the upper
        /// edge of the Excessive band in GearboxStatusAnalysis.
        /// </summary>
        public static double thermalUtilization(double oilSumptemperature, string gearboxOil)
        {
            double oilLimitTemperature = GetOilLimitTemperature(gearboxOil);

            return thermalUtilization(oilSumptemperature, oilLimitTemperature);
        }

        private static double thermalUtilization(double oilSumptemperature, double oilLimitTemperature)
        {
            return ((100 / oilLimitTemperature) * oilSumptemperature);
        }

        /// <summary>
        /// Matching is exact and case-sensitive; only CLP-ISO-PAO-VG68 maps to 60, and every other
        /// listed name, any unknown string and null fall through to 90.
        /// </summary>
        public static double GetOilLimitTemperature(string gearboxOil)
        {
            double oilLimitTemperature;
            switch (gearboxOil)
            {
                case "CLP-ISO-VG220":
                    oilLimitTemperature = 90;
                    break;
                case "CLP-ISO-PAO-VG220":
                    oilLimitTemperature = 90;
                    break;
                case "CLP-ISO-PAO-VG68":
                    oilLimitTemperature = 60;
                    break;
                case "CLP-ISO-PAO-VG460":
                    oilLimitTemperature = 90;
                    break;
                case "CLP-ISO-PG-VG460":
                    oilLimitTemperature = 90;
                    break;
                case "CLP-ISO-PG-VG220":
                    oilLimitTemperature = 90;
                    break;
                case "CLP-ISO-H1-VG460":
                    oilLimitTemperature = 90;
                    break;
                case "CLP-ISO-H1-VG100":
                    oilLimitTemperature = 90;
                    break;
                case "CLP-ISO-E-VG220":
                    oilLimitTemperature = 90;
                    break;
                default:
                    oilLimitTemperature = 90;
                    break;
            }

            return oilLimitTemperature;
        }

        /// <summary>
        /// Disposes both cached commands at most once; the shared connection is left open for its
        /// AbstractDBConnection to close.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (_getParameterCommand != null)
                    {
                        _getParameterCommand.Dispose();
                        _getParameterCommand = null;
                    }

                    if (_getParameterCommandWithNumerator != null)
                    {
                        _getParameterCommandWithNumerator.Dispose();
                        _getParameterCommandWithNumerator = null;
                    }
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        { 
            Dispose(disposing: true);

        }
    }

}
