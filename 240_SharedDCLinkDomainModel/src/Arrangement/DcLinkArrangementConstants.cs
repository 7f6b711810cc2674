/*
 * Length bounds for an arrangement, given both as numbers in meters and as strings in millimeters.
 */
namespace Shared.DCLink.DomainModel.Arrangement
{
    public static class DcLinkArrangementConstants
    {
        /// <summary>
        /// 0.050 m equals the "50.0" mm string.
        /// </summary>
        public const double MinLimitInMeters = 0.050;
        /// <summary>
        /// 99.99999 m equals the "99999.99" mm string.
        /// </summary>
        public const double MaxLimitInMeters = 99.99999;
        public const string MinLimitStringInMillimeters = "50.0";
        public const string MaxLimitStringInMillimeters = "99999.99";
    }
}
