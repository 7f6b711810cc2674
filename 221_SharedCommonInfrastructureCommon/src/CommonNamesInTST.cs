using System.Collections.Generic;

namespace Shared.Common.Infrastructure.Commons
{
    /// <summary>
    /// Defines the class to store TST items common names.
    /// This class previously stored TST item type. It was not suitable so I defined a new one name CommonNamesInTST.
    /// </summary>
    public static class CommonNamesInTST
    {
        /// <summary>
        /// Braking module TST name string.
        /// </summary>
        public const string ContainerType_BrakingModule = "BrakingModule";

        /// <summary>
        /// DC Link Arrangement TST name string.
        /// </summary>
        public const string ContainerType_DcLinkArrangement = "DcLinkArrangement";

        /// <summary>
        /// DCLinkBridges Pack TST name string.
        /// </summary>
        public const string ContainerType_DCLinkBridgesPack = "DCLinkBridgesPack";

        /// <summary>
        /// 24V Terminal Adapter TST name string.
        /// </summary>
        public const string ContainerType_24VTerminalAdapter = "TerminalAdapter";

        /// <summary>
        /// DC Link to 24V Consumer Connection TST name string.
        /// </summary>
        public const string ContainerType_DcLink24VConsumerGroup = "DcLink24VConsumerGroup";

        /// <summary>
        /// Control unit other 24v consumer group TST name string.
        /// </summary>
        public const string ContainerType_Csm24VConsumer = "Csm24VConsumerGroup";

        /// <summary>
        /// DC link orderable terminal adapter.
        /// </summary>
        public const string ContainerType_DcLink24VOrderableTerminalAdapter = "DcLink24VOrderableTerminalAdapter";

        /// <summary>
        /// DriveCLiQ additional artilces TST name string.
        /// </summary>
        public const string ContainerType_DriveCliqAdditionalArticles = "DriveCliqAdditionalArticles";

        /// <summary>
        /// DriveCLiQ TST name connections.
        /// </summary>
        public const string ContainerType_DriveCliqConnection = "DriveCliqConnection";

        /// <summary>
        /// DriveCLiQ hub TST name.
        /// </summary>
        public const string ContainerType_DriveCliqHub = "DriveCliqHub";

        /// <summary>
        /// Power Connection Cable TST name
        /// </summary>
        public const string ContainerType_CablePowerConnection = "PowerConnection";

        /// <summary>
        /// Brake Connection Cable TST name
        /// </summary>
        public const string ContainerType_CableBrakeConnection = "BrakeConnection";

        /// <summary>
        /// Signal Connection Cable TST name
        /// </summary>
        public const string ContainerType_CableSignalConnection = "SignalConnection";

        /// <summary>
        /// Temperature Connection Cable TST name
        /// </summary>
        public const string ContainerType_CableTemperatureConnection = "TemperatureConnection";

        /// <summary>
        /// First machine encoder connection cable TST name
        /// </summary>
        public const string ContainerType_CableFirstMachineEncoderConnection = "FirstMachineEncoderConnection";

        /// <summary>
        /// Second machine encoder connection cable TST name
        /// </summary>
        public const string ContainerType_CableSecondMachineEncoderConnection = "SecondMachineEncoderConnection";

        /// <summary>
        /// Ramp up interpolator artifact TST name
        /// </summary>
        public const string ContainerType_RampUp = "RampUp";

        /// <summary>
        /// Expert settings UI artifact TST name
        /// </summary>
        public const string ContainerType_RampUpUiSettings = "RampUpUiSettings";

        /// <summary>
        /// Voltage 24v container name used in results
        /// </summary>
        public const string ContainerType_24v = "24v";

        /// <summary>
        /// Capacitor Module name used in results
        /// </summary>
        public const string ContainerType_CapacitorModule = "CapacitorModule";

        /// <summary>
        /// Stores the TST container types defined by Sizer, their "ContainerType" values.
        /// </summary>
        public static IEnumerable<string> SizerContainerTypes
        {
            // Each read restarts this iterator and yields the names in a fixed order, so callers
            // that index into it or compare sequences depend on that order.
            get
            {
                // Sixteen names in all; RampUp, RampUpUiSettings, 24v and Csm24VConsumerGroup are
                // defined above but never yielded here.
                yield return ContainerType_BrakingModule;
                yield return ContainerType_DcLinkArrangement;
                yield return ContainerType_DCLinkBridgesPack;
                yield return ContainerType_DriveCliqAdditionalArticles;
                yield return ContainerType_DriveCliqConnection;
                yield return ContainerType_DriveCliqHub;
                yield return ContainerType_CablePowerConnection;
                yield return ContainerType_CableBrakeConnection;
                yield return ContainerType_CableSignalConnection;
                yield return ContainerType_CableTemperatureConnection;
                yield return ContainerType_CableFirstMachineEncoderConnection;
                yield return ContainerType_CableSecondMachineEncoderConnection;
                // The member named 24VTerminalAdapter yields the string "TerminalAdapter", so
                // matching on the member name text would miss it.
                yield return ContainerType_24VTerminalAdapter;
                yield return ContainerType_DcLink24VConsumerGroup;
                yield return ContainerType_DcLink24VOrderableTerminalAdapter;
                yield return ContainerType_CapacitorModule;
            }
        }

        /// <summary>
        /// Yields only the six cable connection names, a subset of SizerContainerTypes; a new cable
        /// type has to be added to both lists.
        /// </summary>
        public static IEnumerable<string> SizerCableContainerTypes
        {
            // A fresh iterator on every access, and it holds no state between reads.
            get
            {
                yield return ContainerType_CablePowerConnection;
                yield return ContainerType_CableBrakeConnection;
                yield return ContainerType_CableSignalConnection;
                yield return ContainerType_CableTemperatureConnection;
                yield return ContainerType_CableFirstMachineEncoderConnection;
                yield return ContainerType_CableSecondMachineEncoderConnection;
            }
        }

        /// <summary>
        /// Container types given in Sizer results excluding configurable/non-configurable DQ related containers.
        /// `DriveCliqConnection`, `DriveCliqAdditionalArticles` and `DriveCliqHub`
        /// </summary>
        public static IEnumerable<string> SizerFreqConvNonConfigDQContainerTypes
        {
            // Yields exactly the three DriveCliq names, which also appear in SizerContainerTypes,
            // so callers can remove them from that list.
            get
            {
                yield return ContainerType_DriveCliqConnection;
                yield return ContainerType_DriveCliqAdditionalArticles;
                yield return ContainerType_DriveCliqHub;
            }
        }
    }
}
