namespace Desktop.Common.Infrastructure.ProjectMigration.V2022_12VersionObjects
{
    /// <summary>
    /// The EndpointDevice names that DriveCliq containers of projects before 2023_02 carry. They
    /// are stored and parsed by name, so only the names matter, not the numbers.
    /// </summary>
    public enum EndpointDeviceOld
    {
        ShieldOnly,
        Internal,
        ThinLineModule,
        LineModuleCompactWo,
        LineModuleCompactWp,
        TM15_VDCLink,
        SMC30_IncrMeaSys,
        SMC30_AbsMeaSys,
        SMC30_AbsMeaSysHighRes,
        TM31_DI_DO,
        UP_Controller,
        TM54F,
        BusAdapter,
        DriveCliqHub,
        AdditionalDriveCliqNode,
        CompactFencePieceBase,
        SingleMotorModule,
        DoubleMotorModule,
        SingleMotorModuleInsel,
        CuBlankRighthanded,
        CuBlankLefthanded
    }
}
