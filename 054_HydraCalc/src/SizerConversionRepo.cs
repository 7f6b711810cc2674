/*
 * Maps a sizer motor frame size, rounded to an integer, together with a motor type and gearbox
 * adapter type, to a motor frame size stored in SQLite, returning null when no row matches. The
 * query command is built once, cached, and reused with new parameter values on each call while
 * holding a lock on the connection.
 */
using static HydraCalc.HydraCalc; // AbstractDBConnection is nested in HydraCalc
using System;
using System.Data.SQLite;

namespace HydraCalc
{
    /// <summary>
    /// DAO-Klasse für die Sizer-Konversion
    /// </summary>
    public class SizerConversionRepo :IDisposable
    {

        #region Fields

        /// <summary>
        /// Wrapper supplying the SQLite connection through the conn property.
        /// </summary>
        private AbstractDBConnection _conn;
        /// <summary>
        /// Cached query, created on the first lookup and reused afterwards.
        /// </summary>
        private SQLiteCommand _getAdjustedMotorFramesizeCommand;
        #endregion
        #region Konstruktoren
        public SizerConversionRepo(AbstractDBConnection conn)
        {
            _conn = conn;
        }
        #endregion
        /// <summary>
        /// The three parameters are declared as Int32 without values; readAdjustedMotorFramesize
        /// fills them inside its lock before each execution.
        /// </summary>
        private SQLiteCommand getAdjustedMotorFramesizeCommand()
        {
            if (_getAdjustedMotorFramesizeCommand == null)
            {
                var cmd = conn.CreateCommand();
                cmd.CommandText = "Select MotorFrameSize from SizerMotorFrameSizes where MotorAxleHeight=@inputSize AND MotorType=@MotorType AND GearboxAdapterType=@GearboxAdapterType";
                cmd.Parameters.Add("@inputSize", System.Data.DbType.Int32);
                cmd.Parameters.Add("@MotorType", System.Data.DbType.Int32);
                cmd.Parameters.Add("@GearboxAdapterType", System.Data.DbType.Int32);
                _getAdjustedMotorFramesizeCommand = cmd;
            }
            return _getAdjustedMotorFramesizeCommand;
        }

        /// <summary>
        /// Get the real motor framezise for the given size, sign, ...
        /// </summary>
        public int? readAdjustedMotorFramesize(double sizerMotorFrameSize, int motorType, int gearboxAdapterType)
        {
            int? _returnValue = null;
            // Adds 0.5 and truncates, so positive sizes round halves up: 63.4 becomes 63, 63.5
            // becomes 64.
            var inputSize = (int)Math.Truncate((sizerMotorFrameSize + 0.5));

            lock (conn)
            {
                var cmd = getAdjustedMotorFramesizeCommand();
                cmd.Parameters["@inputSize"].Value = inputSize;
                cmd.Parameters["@MotorType"].Value = motorType;
                cmd.Parameters["@GearboxAdapterType"].Value = gearboxAdapterType;


                using (SQLiteDataReader DataReader = cmd.ExecuteReader())
                {
                    // If several rows match, the last one read is returned.
                    while (DataReader.Read())
                    {
                        _returnValue = Convert.ToInt32(DataReader[0]);
                    }

                    DataReader.Close();
                }
            }
            return _returnValue;
        }

        #region Properties

        /// <summary>
        /// conn property
        /// </summary>
        public SQLiteConnection conn
        {
            get
            {
                return _conn.conn;
            }
        }
        #endregion
        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Only marks the instance disposed; the cached command and the connection are left
        /// untouched.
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
