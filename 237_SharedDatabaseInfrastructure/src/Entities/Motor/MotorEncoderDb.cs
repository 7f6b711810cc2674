/*
 * Motor encoder option: order number, included and excluded short options, encoder type, optional
 * port and connector, safety level, and two flags for single and double encoder systems.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class MotorEncoderDb : IAutoGenerateId
    {
        // Database generated id
        public int Id { get; set; }

        // Specific properties
        public string? OrderNumber { get; set; }
        public string? ShortOptions { get; set; }
        public string? ShortOptionsExcl { get; set; }
        public EncoderTypeDb EncoderType { get; set; }
        public PortDb? Port { get; set; }
        public DriveCliqConnectorDb? Connector { get; set; }
        public SafetyIntegratedLevelDb SafetyIntegratedLevel { get; set; }
        /// <summary>
        /// These are two separate flags, and nothing here stops both from being true or both from
        /// being false.
        /// </summary>
        public bool SingleEncoderSystem { get; set; }
        public bool DoubleEncoderSystem { get; set; }
    }
}
