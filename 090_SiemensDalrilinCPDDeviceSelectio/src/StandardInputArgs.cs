using System.Globalization;
using System.Text;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Interfaces;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Input arguments for standard products (IEC and UL).
    /// </summary>
    public class StandardInputArgs : BaseInputArgs
    {
        /// <summary>
        /// Gets or sets the standard.
        /// </summary>
        public NetStandard Standard { get; set; }

        /// <summary>
        /// Gets or sets the voltage.
        /// </summary>
        public BaseNetVoltage? Voltage { get; set; }

        /// <summary>
        /// Gets or sets the poles.
        /// </summary>
        public Poles Poles { get; set; }

        /// <summary>
        /// Gets or sets the Ikmax 3-Pole.
        /// =required=
        /// </summary>
        public double Ikmax3Pole { get; set; }

        /// <summary>
        /// Gets or sets the Ikmax 1-Pole.
        /// =required=
        /// </summary>
        public double Ikmax1Pole { get; set; }

        /// <summary>
        /// Gets or sets the temperature in °C of the electrical control cabinet.
        /// </summary>
        public int TemperatureInsidePanel { get; set; }

        /// <summary>
        /// Gets or sets the installation altitude in meter above sea level.
        /// </summary>
        public int InstallationAltitude { get; set; } = 2000;
        
        /// <summary>
        /// Gets or sets the installation frequency in Herz.
        /// </summary>
        public int Frequency { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardInputArgs" /> class.
        /// </summary>
        protected StandardInputArgs()
        {
            // Single pole plus neutral is the default until the caller sets the poles.
            this.Poles = Poles.OnePlusNeutral;
        }

        /// <summary>
        /// Gets this instance as comma separated value.
        /// </summary>
        /// <returns>
        /// This instance as comma separated value.
        /// </returns>
        public override StringBuilder GetCsv()
        {
            var csv = base.GetCsv();
            DeviceFilterUtilities.AddSeperatedItem(this.Standard, ref csv);
            // Voltage is nullable; an unset voltage exports an empty column.
            if (this.Voltage != null)
            {
                DeviceFilterUtilities.AddSeperatedItem(this.Voltage.EffectiveVoltage, ref csv);
            }
            else
            {
                DeviceFilterUtilities.AddSeperatedItem(string.Empty, ref csv);
            }
            // Exports the pole count, not the pole layout; for example, P1N and P2 may give the
            // same number.
            DeviceFilterUtilities.AddSeperatedItem(BaseDeviceData.GetNumberOfPoles(this.Poles), ref csv);
            DeviceFilterUtilities.AddSeperatedItem(this.Ikmax3Pole.ToString(CultureInfo.InvariantCulture), ref csv);
            DeviceFilterUtilities.AddSeperatedItem(this.Ikmax1Pole.ToString(CultureInfo.InvariantCulture), ref csv);
            DeviceFilterUtilities.AddSeperatedItem(this.TemperatureInsidePanel, ref csv);
            DeviceFilterUtilities.AddSeperatedItem(this.InstallationAltitude, ref csv);
            return csv;
        }

        /// <summary>
        /// Gets the CSV header columns.
        /// </summary>
        /// <returns>
        /// The CSV header columns, separated by ';' as comma separated value.
        /// </returns>
        public override StringBuilder GetCsvHeader()
        {
            var header = base.GetCsvHeader();
            DeviceFilterUtilities.AddSeperatedItem("Standard (input)", ref header);
            DeviceFilterUtilities.AddSeperatedItem("Voltage (input)", ref header);
            DeviceFilterUtilities.AddSeperatedItem("Number of poles (input)", ref header);
            DeviceFilterUtilities.AddSeperatedItem("Ikmax3P (input)", ref header);
            DeviceFilterUtilities.AddSeperatedItem("Ikmax1P (input)", ref header);
            DeviceFilterUtilities.AddSeperatedItem("Temperature (input)", ref header);
            DeviceFilterUtilities.AddSeperatedItem("Installation altitude (input)", ref header);

            return header;
        }

        /// <summary>
        /// Returns the input arguments as human readable string representation.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return $"Standard={Standard.ToString()}, U={Voltage}, Poles={Poles.ToString()}, Ikmax3P={Ikmax3Pole.ToString()}, Ikmax1P={Ikmax1Pole.ToString()}, Temperature={TemperatureInsidePanel.ToString()}, Altitude={InstallationAltitude.ToString()}";
        }
    }
}
