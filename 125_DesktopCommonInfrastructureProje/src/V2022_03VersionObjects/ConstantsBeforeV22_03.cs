/*
 * Keeps cable-related enums and string keys under two regions named after their source files. It
 * numbers the connection articles and signal types, and it holds two parallel sets of property and
 * container names: a legacy one with short keys and a redesigned one split by power, brake and
 * signal connection. All three enums here start counting at 1, so the default value 0 is not a
 * named member of any of them.
 */
using System;
using System.Text;

namespace Desktop.Common.Infrastructure.ProjectMigration.V2022_03VersionObjects
{
    #region CablePortfolio.cs
    /// <summary>
    /// The explicit start at 1 numbers the rest in order: BasicCable 1, BasicDriveCliQCable 5,
    /// SensorModule 9, Encoder 15 and AdditionalArticleForConnectionType 20. Inserting a member
    /// mid-list would shift every later value.
    /// </summary>
    public enum ArticleAtConnectionType
    {
        BasicCable = 1,
        FirstExtensionCable,
        SecondExtensionCable,
        ThirdExtensionCable,
        BasicDriveCliQCable,
        FirstExtensionDriveCliQCable,
        SecondExtensionDriveCliQCable,
        ThirdExtensionDriveCliQCable,
        SensorModule,
        MountingComponent,
        MountingComponentDriveCLiQ,
        CabinetBushing,
        CabinetBushingDriveCliQ,
        AdditionalArticle,
        Encoder,
        AdditionalArticleForBasicCable,
        AdditionalArticlePerExtension,
        /// <summary>
        /// FourthExtensionCable is 18, not 5, because it sits after the earlier members rather than
        /// beside ThirdExtensionCable; moving it up would renumber everything after it.
        /// </summary>
        FourthExtensionCable,
        CouplerDriveCliQ,
        AdditionalArticleForConnectionType
    }

    #endregion
    #region CableSolution.cs

    public static class CableGraphNamesLegacy
    {
        // ContainerTypes
        public const string ContainerType_CableSolution = "CableSolution"; // NodeName of CableData; Used to name the Container Node within the CableData graph.

        // PropertyNames
        public const string AmbientTemperature = "AmbTemp"; // Weak Reference to Converter - kept to a stiings as circular Dependency in Data is prevented.
        public const string Length = "Length";
        public const string Trailable = "Trailable";
    }

    /// <summary>
    /// Where the legacy set uses AmbTemp, Length and Trailable, this set uses
    /// PowerCableAmbientTemperature, CableLength and IsTrailable, so a key read under one set is
    /// not found under the other.
    /// </summary>
    public static class CableGraphNamesRedesign
    {
        // ContainerTypes
        public const string ContainerType_CablePowerConnection = "PowerConnection";
        public const string ContainerType_CableBrakeConnection = "BrakeConnection";
        public const string ContainerType_CableSignalConnection = "SignalConnection";

        // PropertyNames
        public const string PowerCableAmbientTemperature = "PowerCableAmbientTemperature"; // Weak Reference to Converter - kept to a stiings as circular Dependency in Data is prevented.
        public const string CustomCable = "CustomCable";
        public const string BasicCableLength = "BasicCableLength";
        public const string ArticleAtConnectionType = "ArticleAtConnectionType";
        public const string CableLength = "CableLength";
        public const string IsTrailable = "IsTrailable";
        public const string CableDescription = "CableDescription";
        public const string UseCustomSignalCable = "UseCustomSignalCable";
        /// <summary>
        /// This is the same text as ContainerType_CableSignalConnection above, so the string alone
        /// does not tell a property from a container.
        /// </summary>
        public const string SignalConnection = "SignalConnection";
        public const string SignalConnectionType = "SignalConnectionType";
    }

    public enum SignalConnectionEncoderType
    {
        MotorEncoder = 1,
        FirstMachineEncoder = 2,
        SecondMachineEncoder = 3
    }

    /// <summary>
    /// UNKNOWN is 1, not 0, and SIG_TEMPERATURE ends the list at 19.
    /// </summary>
    public enum SignalConnectionType
    {
        UNKNOWN = 1,
        SIG_INT_M12HTL,
        SIG_INT_M12SSI,
        SIG_INT_M12HTL_M12SSI,
        SIG_INT_TERMINALS,
        SIG_INT_SUBD,
        SIG_INT_TERMINALS_SUBD,
        SIG_SMC10,
        SIG_SMC20,
        SIG_SMC30_TERMINALS,
        SIG_SMC30_SUBD,
        SIG_SMC30_TERMINALS_SUBD,
        SIG_SMC40,
        SIG_SME20,
        SIG_SME25,
        SIG_SME120,
        SIG_SME125,
        SIG_BRAKE,
        SIG_TEMPERATURE
    }

    #endregion
}
