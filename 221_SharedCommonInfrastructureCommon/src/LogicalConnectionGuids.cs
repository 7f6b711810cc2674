using System;

namespace Shared.Common.Infrastructure.Commons
{
    /// <summary>
    /// Contains static GUIDs for logical connection types
    /// </summary>
    public static class LogicalConnectionGuids
    {
        /// <summary>
        /// CR88 - CU
        /// </summary>
        public static readonly Guid ControlUnitAxisConnection = Guid.Parse("73D121C6-2BE0-4D8F-93B8-57A99F281365");

        /// <summary>
        /// CR75 - Control unit line module connection
        /// </summary>
        public static readonly Guid ControlUnitLineModuleConnection = Guid.Parse("C3DF9EC6-0950-4B33-BC17-6B077308A5FA");

        /// <summary>
        /// CR89 - CU - CPU
        /// </summary>
        public static readonly Guid ControlElectronicsCPUConnection = Guid.Parse("ABB3E0E9-4A91-43FD-9CFA-6AB335124509");

        /// <summary>
        /// CR Comm - Ce to 24v Consumer Connection
        /// </summary>
        public static readonly Guid Ce24VConsumerConnection = Guid.Parse("655D0DCA-8CA9-4615-BAF2-5316A56E1D95");

        /// <summary>
        /// CR88 - DC LINK - AXIS
        /// </summary>
        public static readonly Guid DcLinkAxisConnection = Guid.Parse("02E6BBF4-0745-4032-A31A-34CFE2F0FC7B");

        /// <summary>
        /// Logical Connection GUID from DC link to continous power reduction
        /// </summary>
        public static readonly Guid DcLinkContPowerSelection = Guid.Parse("79A4E7A9-5FF3-4119-9173-EDCDE408D0A9");

        /// <summary>
        /// Logical Connection GUID from DC link to maximum power reduction
        /// </summary>
        public static readonly Guid DcLinkMaxPowerSelection = Guid.Parse("3923C357-2784-4D8B-9C0C-E7D10AE96F15");
        
        /// <summary>
        /// DC link to 24v terminal adapters
        /// </summary>
        public static readonly Guid DcLink24VTerminalAdapters = new Guid("D874ACA6-2252-4D5F-9AEE-3A80116871FD");

        /// <summary>
        /// DriveCliqMotorEndConnection
        /// </summary>
        public static readonly Guid DriveCliqMotorEndConnection = Guid.Parse("DA182E34-2F32-4392-8B76-C9CCF307EBC2");

        /// <summary>
        /// DriveCliqModuleEndConnection
        /// </summary>
        public static readonly Guid DriveCliqModuleEndConnection = Guid.Parse("DA89B41A-B699-4290-B29D-C2CA26B852DE");

        /// <summary>
        /// DriveCliqExternalArticleConnection
        /// </summary>
        public static readonly Guid DriveCliqExternalArticleConnection = Guid.Parse("F1B40093-89A6-4AD8-9087-DDB23F2D50BA");

        /// <summary>
        /// LogicalConnection Double Motor Module to 2nd motor module
        /// </summary>
        public static readonly Guid DoubleMotorModuleConnection = Guid.Parse("0D681741-942F-4A32-940C-C9678B9EEFF9");

        /// <summary>
        /// 24V consumer dc link connection
        /// </summary>
        public static readonly Guid PowerSupply24VDcLinkConnection = new Guid("BF9E846E-FC56-45FE-AAF4-A44ACAFCAFAD");

        /// <summary>
        /// Power supply 24v terminal adapter connection
        /// </summary>
        public static readonly Guid PowerSupply24VTerminalAdapter = new Guid("7728774C-D56B-43EA-A1B5-29F19E153BF7");
        
        /// <summary>
        /// Power supply 24v control unit connection
        /// </summary>
        public static readonly Guid PowerSupply24VControlUnit = new Guid("5E97337D-23DA-43F1-B20E-44F90A1FA18B");

        /// <summary>
        /// Power supply 24v terminal module connection
        /// </summary>
        public static readonly Guid PowerSupply24VTerminalModule = new Guid("4C455638-51B3-4DDB-8CAC-85517CA33BBD");

        /// <summary>
        /// Power supply 24v active interface module connection
        /// </summary>
        public static readonly Guid PowerSupply24VActiveInterfaceModule = new Guid("54BA322A-DC8D-4E06-889E-D622F542CFB8");

        /// <summary>
        /// Power supply 24v voltage sensing module connection
        /// </summary>
        public static readonly Guid PowerSupply24VVoltageSensingModule = new Guid("7ACC0765-5103-4CC1-B2E3-78C5771D4807");

        /// <summary>
        /// Power supply 24v Smc connection
        /// </summary>
        public static readonly Guid PowerSupply24VSmc = new Guid("53D62650-DFA7-4C88-8188-28D3A662B92E");

        /// <summary>
        /// Power supply 24v DriveCliq hub connection
        /// </summary>
        public static readonly Guid PowerSupply24VDriveCliqHub = new Guid("48D58742-5258-4EB3-8795-B97FA98F4DEF");

        /// <summary>
        /// Logical connection connects line module and combi-axis
        /// </summary>
        public static readonly Guid LineModuleCombiAxisAssignmentConnection = new("65F3F89C-6878-407B-A62D-287B81BA5946");
    }
}
