namespace Shared.DCLink.ApplicationServices.SS_GetCsmData
{
    /// <summary>
    /// Input-parameters for service <see cref="SS_GetCsmData"/>.
    /// </summary>
    public sealed class GetCsmDataInput
    {
        /// <summary>
        /// Order number of the CSM.
        /// </summary>
        public string CsmOrderNumber { get; }

        /// <summary>
        /// Installation altitude
        /// </summary>
        public double InstallationAltitude { get; }

        /// <summary>
        /// Constructor for <see cref="GetCsmDataInput"/>.
        /// </summary>
        /// <param name="csmOrderNumber">Order number of the CSM.</param>
        /// <param name="installationAltitude">Installation altitude.</param>
        public GetCsmDataInput(string csmOrderNumber, double installationAltitude)
        {
            // The order number is not validated here. An empty or null value is passed on to the
            // data provider as it is.
            CsmOrderNumber = csmOrderNumber;
            InstallationAltitude = installationAltitude;
        }

        /// <summary>
        /// Constructor for <see cref="GetCsmDataInput"/>.
        /// </summary>
        /// <param name="csmOrderNumber">Order number of the CSM.</param>
        /// <remarks>
        /// Installation altitude is initialized to 0.
        /// </remarks>
        public GetCsmDataInput(string csmOrderNumber)
            : this(csmOrderNumber, 0)
        { }
    }
}
