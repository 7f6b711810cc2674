namespace Shared.Common.DomainModel.Commons.Enums
{
    /// <summary>
    /// All endpoint devices.
    /// </summary>
    public enum EndpointDevice
    {
        /// <summary>
        /// No device.
        /// </summary>
        None = 0,

        #region DQ devices

        /// <summary>
        /// Active line module.
        /// </summary>
        ALM = 1,

        /// <summary>
        /// Basic line module.
        /// </summary>
        BLM = 2,

        /// <summary>
        /// Smart line module.
        /// </summary>
        SLM = 3,

        /// <summary>
        /// Active interface module.
        /// </summary>
        AIM = 4,

        /// <summary>
        /// Single motor module.
        /// </summary>
        SMM = 5,

        /// <summary>
        /// Double motor module.
        /// </summary>
        DMM = 6,

        /// <summary>
        /// DriveCLiq hub module DMC20.
        /// </summary>
        DMC20 = 7,

        /// <summary>
        /// DriveCliq hub module DME20.
        /// </summary>
        DME20 = 8,

        /// <summary>
        /// Terminal module 15.
        /// </summary>
        TM15 = 9,

        /// <summary>
        /// Terminal module 31.
        /// </summary>
        TM31 = 10,

        /// <summary>
        /// Terminal module 41.
        /// </summary>
        TM41 = 11,

        /// <summary>
        /// Terminal module 54f.
        /// </summary>
        TM54F = 12,

        /// <summary>
        /// Terminal module 120.
        /// </summary>
        TM120 = 13,

        /// <summary>
        /// Terminal module 150.
        /// </summary>
        TM150 = 14,

        /// <summary>
        /// Voltage sensing module 10.
        /// </summary>
        VSM10 = 15,

        /// <summary>
        /// Sensor module cabinet direct mount 10.
        /// </summary>
        SMC10 = 16,

        /// <summary>
        /// Sensor module cabinet direct mount 20.
        /// </summary>
        SMC20 = 17,

        /// <summary>
        /// Sensor module cabinet direct mount 30.
        /// </summary>
        SMC30 = 18,

        /// <summary>
        /// Sensor module cabinet direct mount 40.
        /// </summary>
        SMC40 = 19,

        /// <summary>
        /// Sensor module external 20.
        /// </summary>
        SME20 = 20,

        /// <summary>
        /// Sensor module external 25.
        /// </summary>
        SME25 = 21,

        /// <summary>
        /// Sensor module external 120.
        /// </summary>
        SME120 = 22,

        /// <summary>
        /// Sensor module external 125.
        /// </summary>
        SME125 = 23,

        /// <summary>
        /// External DriveCLiq encoder.
        /// </summary>
        ExternalEncoder = 24,

        #endregion

        #region Additional devices

        /// <summary>
        /// Motor/Gearbox
        /// </summary>
        Motor = 25,

        /// <summary>
        /// Control unit CUA31.
        /// </summary>
        CUA31 = 26,

        /// <summary>
        /// Control unit CU320-2 DP.
        /// </summary>
        S120_CU320_2 = 27,

        /// <summary>
        /// Control unit CU310-2 DP.
        /// </summary>
        S120_CU310_2 = 28,

        /// <summary>
        /// Control unit SINAMICS S210
        /// </summary>
        S210 = 29,

        /// <summary>
        /// Terminal module 15 D/I D/O.
        /// </summary>
        TM15_DIDO = 30,

        /// <summary>
        /// Integrated
        /// </summary>
        Integrated = 31,

        /// <summary>
        /// Line converter NX10/NX15
        /// </summary>
        NX = 32,

        /// <summary>
        /// CUA32
        /// </summary>
        CUA32 = 33,

        /// <summary>
        /// SINAMICS CU305
        /// </summary>
        CU305 = 34,

        /// <summary>
        /// Control unit SL150.
        /// </summary>
        G220 = 35,

        /// <summary>
        /// Control unit CU250S_2
        /// </summary>
        CU250S_2 = 36,

        /// <summary>
        /// CIM
        /// </summary>
        CIM = 37,

        /// <summary>
        /// Control unit CU320-2 DP.
        /// </summary>
        S120_CU320_2_CM = 38,

        /// <summary>
        /// Generic control unit CUA3X
        /// </summary>
        UnspecifiedCua = 39,

        /// <summary>
        /// Generic single axis ALM participant which can be line module, motor module or cabinet module
        /// </summary>
        UnspecifiedSingleAxisParticipant = 40,

        /// <summary>
        /// Terminal module 41-3.
        /// </summary>
        TM41_3 = 41,

        // Names of the Create-My-Config export (158's CmcExport); the database holds none.
        SinamicsWithLineModule = 43,
        LineModuleWithDevicePowerports = 44,
        SmartLineModule = 45,
        SmartLineModuleBasicFilter = 46,
        BasicLineModule = 47,
        BasicLineModuleBasicFilter = 48,
        DMM20 = 49,
        DMMDcLink = 50,
        DmmMaster = 51,
        DMMGlobal = 52,
        SMI = 53,
        SMC30_ENCODER = 54,
        SMH10 = 55,
        SMH10_ENCODER = 56,
        SMH20 = 57,
        SMH20_ENCODER = 58,
        SMH30_ENCODER = 59

        #endregion
    }
}
