/*
 * Parses one semicolon-separated line into winding data. Field 0 becomes a regular expression,
 * fields 5 to 7 become integers, and the rest stay text.
 */
using System.Text.RegularExpressions;

namespace MitaNia.SizerAdapter.Models
{
    public class WindingData
    {

        public Regex MlfbPattern { get; set; }

        public string WindingIdentifier { get; set; }
        public string WindingIdentifierOrdercode { get; set; }

        public string WindingText { get; set; }

        public string WindingTextToDisplay { get; set; }

        public int MotorFrequency { get; set; }

        public int Connection { get; set; }

        public int WindingVoltage { get; set; }

        public string StandardSupplySystem { get; set; }

        public string StandardSupplySystemText { get; set; }

        public string LowestSupplyVoltage { get; set; }





        public static WindingData FromCsv(string csvLine)
        {
            // A plain split that ignores quoting. A line with fewer than 11 fields throws
            // IndexOutOfRangeException, and any fields after the eleventh are ignored.
            var values = csvLine.Split(';');
            var windingData = new WindingData
            {
                MlfbPattern = new Regex(values[0]),
                WindingIdentifier = values[1],
                WindingIdentifierOrdercode = values[2],
                WindingText = values[3],
                WindingTextToDisplay = values[4]
            };

            // TryParse leaves 0 on failure, so an empty or non-numeric field quietly becomes 0
            // instead of raising an error.
            int.TryParse(values[5], out var motorFrequency);
            windingData.MotorFrequency = motorFrequency;

            int.TryParse(values[6], out var connection);
            windingData.Connection = connection;

            int.TryParse(values[7], out var windingVoltage);
            windingData.WindingVoltage = windingVoltage;

            windingData.StandardSupplySystem = values[8];
            windingData.StandardSupplySystemText = values[9];
            // Kept as raw text and not parsed as a number, unlike WindingVoltage.
            windingData.LowestSupplyVoltage = values[10];


            return windingData;
        }
    }
}
