/*
 * Carries a frame size, logical group and DC link voltage as a read-only record, with no equality
 * or cloning of its own.
 */
using System;

namespace Shared.Converter.DomainServices.Interfaces.Common
{
    /// <summary>
    /// Marked obsolete, so every use site gets a compiler warning.
    /// </summary>
    [Obsolete("This class will be removed soon. Do not use it for new development.")]
    public class ConverterDataForAssignment
    {
        public string FrameSize { get; }

        public int? LogicalGroup { get; }

        public double? DcLinkVoltage { get; }

        /// <summary>
        /// The properties are nullable, but this only constructor takes non-nullable values, so the
        /// group and voltage are always set.
        /// </summary>
        public ConverterDataForAssignment(string frameSize, int logicalGroup, double dcLinkVoltage)
        {
            FrameSize = frameSize;
            LogicalGroup = logicalGroup;
            DcLinkVoltage = dcLinkVoltage;
        }
    }
}
