namespace Shared.Common.DomainModel.Commons.Enums
{
    //ATT: enum values are 1:1 with what we get from the Config Server webservice requests.
    // Therefore, if they don't match, errors when getting ACUs and ACCUs articles will arise.

    /// <summary>
    /// Enumeration of all currently know DQ endpoint types. To get these enum values use DqEndpointNamingConventions utility class.
    /// </summary>
    public enum EncoderType
    {
        /// <summary>
        /// "Unknown" type endpoint. 
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// None type enudpoint, without configuration Id
        /// </summary>
        None = 0,

        /// <summary>
        /// DriveCLiq type enudpoint 
        /// </summary>
        DriveCLiQ = 1,

        /// <summary>
        /// Resolver type enudpoint 
        /// </summary>
        Resolver = 2,

        /// <summary>
        /// HTL type enudpoint
        /// </summary>
        HTL = 3,

        /// <summary>
        /// TTL type enudpoint 
        /// </summary>
        TTL = 4,

        /// <summary>
        /// SinCos 1Vpp type enudpoint  
        /// </summary>
        SinCos_1Vpp = 5,

        /// <summary>
        /// SinCos 1Vpp without CD type enudpoint  
        /// </summary>
        SinCos_1Vpp_Without_CD = 6,

        /// <summary>
        /// EnDat unspecified type endpoint 2
        /// </summary>
        EnDat_UnspecifiedFromConfig = 7,

        /// <summary>
        /// SSI_type endpoint (unspecified configuration)
        /// </summary>
        SSI = 8,

        /// <summary>
        /// SSI with HTL_TTL
        /// </summary>
        SSI_with_HTL_TTL = 9,

        /// <summary>
        /// SSI with SinCos 1 Vpp
        /// </summary>
        SSI_with_SinCos_1Vpp = 10,

        /// <summary>
        /// EnDat 2.1
        /// </summary>
        EnDat21 = 21,

        /// <summary>
        /// EnDat 2.2 singleturn, Sincos 1 Vss
        /// </summary>
        EnDat22_01 = 22,

        /// <summary>
        /// EnDat 2.2 multiturn, Sincos 1 Vss
        /// </summary>
        EnDat22_02 = 23,

        /// <summary>
        /// EnDat 2.2 singleturn.
        /// </summary>
        EnDat22_21 = 24,

        /// <summary>
        /// EnDat 2.2 multiturn.
        /// </summary>
        EnDat22_22 = 25,

        /// <summary>
        /// Hallsensor 
        /// </summary>
        Hallsensor = 30,

        /// <summary>
        /// BISS
        /// </summary>
        BISS = 31,

        /// <summary>
        /// IQ
        /// </summary>
        IQ = 32,

        /// <summary>
        /// The values must match the Config Server exactly. These two are not real encoders and
        /// must keep 40 and 999.
        /// </summary>
        DriveCLiQinOCC = 40,    //Not seen anywhere else except in GetCUACUACCU and only underived from DB where this value is hardcoded. Not actually an encoder
        PreparedForMounting = 999   //Not seen anywhere else except in GetCUACUACCU and only underived from DB where this value is hardcoded. Not actually an encoder
    }
}
