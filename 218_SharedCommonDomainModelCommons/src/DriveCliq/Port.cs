namespace Shared.Common.DomainModel.Commons.DriveCliq
{
    /// <summary>
    /// Ports of an endpoint.
    /// </summary>
    /// <remarks>
    /// Let's not add "NA" because all usages and datastream indicate to not use "NA".
    /// Old UNKNOWN in Web was replaced by None. The value has import in SAP material parameter which is not transferred at the moment.
    /// </remarks>
    public enum Port
    {
        /// <summary>
        /// -1 means no port. Real ports use their X number as the value.
        /// </summary>
        None = -1,

        /// <summary>
        /// The numbers equal the port labels, so X100 is 100.
        /// </summary>
        X100 = 100,
        X101 = 101,
        X102 = 102,
        X103 = 103,
        X104 = 104,
        X105 = 105,

        X200 = 200,
        X201 = 201,
        X202 = 202,
        X203 = 203,
        X204 = 204,
        X205 = 205,

        X400 = 400,
        X401 = 401,
        X402 = 402,

        X500 = 500,
        X501 = 501,
        X502 = 502,
        X503 = 503,
        X504 = 504,
        X505 = 505,

        // split x500 into 2 different endpoints
        // these 2 enums are introduced only for case when there is a DriveCliqAxisConnection
        // between x500, which will make 2 different endpoint on x500 and all other DriveCliq connections
        // remains at x500
        X500_1 = 5001,
        /// <summary>
        /// 5001 and 5002 are the two halves of X500. They are used only for an axis connection on
        /// X500.
        /// </summary>
        X500_2 = 5002,

        // Names of the Create-My-Config export (158's CmcExport, which reads the cliq index as value % 100); the database holds none.
        Cliq1 = 1,
        LmCliq3_Out = 9003,
        SmiMm1Cliq3_Out = 9103,
        MmMm1Cliq3_Out = 9203,
        Mm2Mm3Cliq3_Out = 9303,
        Mm4Mm5Cliq3_Out = 9403,
        NxLinkX140_01 = 14001,
        NxLinkX140_02 = 14002
    }
}
