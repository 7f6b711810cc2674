using System;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using JetBrains.Annotations;

namespace Cyravex.Business.SelectionTool.Specific.WlanDistanceConfigurator
{
    /// <summary>
    /// This class is a pure helper. Just it contains functions for the <see cref="IWlanDistanceConfigurator"/>.
    /// </summary>
    public static class WlanDistanceCalculatorHelper
    {
        private const string ConnectionPointMale = "Male";
        private const string ConnectionPointFemale = "Female";
        
        /// <summary>
        /// Gets the connection point counterpart (Male -> Female, Female -> Male).
        /// </summary>
        /// <param name="connectionPoint">The connection point.</param>
        public static string GetConnectionCounterPart(ValueWithUnit connectionPoint)
        {
            // If the text contains "Male" every occurrence is swapped, otherwise "Female" becomes
            // "Male". "Female" itself contains "Male", so it is sent through the first branch too.
            return connectionPoint.AsString().Contains(ConnectionPointMale) ? connectionPoint.AsString().Replace(ConnectionPointMale, ConnectionPointFemale) : connectionPoint.AsString().Replace(ConnectionPointFemale, ConnectionPointMale);
        }

        /// <summary>
        /// Gets the max. number of antenna connections specified at a participant. Returns 0 when no internal antenna is defined.
        /// </summary>
        /// <param name="productService">The productservice.</param>
        /// <param name="participantMlfb">The mlfb of the participant.</param>
        public static int GetInternalAntennaCount( [NotNull] IProductService productService, [NotNull] string participantMlfb) 
        {
            // Antenna Internal Count
            ValueWithUnit pointsCountData = productService.GetArticlePropertyValue(participantMlfb, "AntennaInternalCount");
            // A zero count means no internal antenna and yields 0; any other value is normalised
            // by ParseParticipantConnectionsCount.
            if (pointsCountData.AsInt() != 0)
                return ParseParticipantConnectionsCount(pointsCountData.AsInt());
            return 0;
        }
        
        /// <summary>
        /// Gets the max. number of possible antenna connections, which are defined at a participant. Considers internal and external antennas. For module devices (which will host multiple participants), antennaMlfb should be specified, else 1.
        /// </summary>
        /// <param name="productService">The productservice.</param>
        /// <param name="participantMlfb">The mlfb of the participant.</param>
        /// <param name="antennaMlfb">The mlfb of the antenna.</param>
        public static int GetMaxAntennaCount([NotNull] IProductService productService, [NotNull] string participantMlfb, string antennaMlfb)
        {
            int internalAntennaCount = GetInternalAntennaCount(productService, participantMlfb);
            // Internal antennas take precedence; external connections are only looked at when none
            // are defined.
            if (internalAntennaCount > 0)
                return internalAntennaCount;

            // Antenna Connections Count
            int antennaConnectionsData = productService.GetArticlePropertyValue(participantMlfb, "AntennaConnectionsCount").AsInt();
            int antennaConnectionsCount = ParseParticipantConnectionsCount(antennaConnectionsData);
            // Without an antenna article number the participant's own connection count is
            // returned.
            if (antennaMlfb == null)
            {
                return antennaConnectionsCount;
            }

            ValueWithUnit maxAntennasPerParticipant = productService.GetArticlePropertyValue(antennaMlfb, "AntennaConnectionsCount");
            if (maxAntennasPerParticipant == null || maxAntennasPerParticipant.AsInt() == 0)
            {
                return antennaConnectionsCount;
            }

            int maxAntennasPerParticipantInt = maxAntennasPerParticipant.AsInt();
            // Integer division, floored to at least 1. Example: 6 connections parse to 3; an
            // antenna with 2 gives 3 / 2 = 1.
            int result = antennaConnectionsCount / maxAntennasPerParticipantInt;
            return result < 1 ? 1 : result;
        }

        /// <summary>
        /// Parses the participant connections count.
        /// </summary>
        /// <param name="maxCountString">The number of max. connections.</param>
        private static int ParseParticipantConnectionsCount(int maxCountString)
        {
            // Values below 1 count as 1; 1 to 3 stay as given; above 3 are halved with integer
            // division, so 4 gives 2 and 5 gives 2.
            if (1 > maxCountString)
                return 1;

            return maxCountString <= 3 ? maxCountString : maxCountString / 2;
        }
    }
}
