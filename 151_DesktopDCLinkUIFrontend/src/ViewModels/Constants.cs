namespace Desktop.DCLink.UI.Frontend.ViewModels
{
    /// <summary>
    /// Range limits for extra DC-link power.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Minimum value of AdditionalPower
        /// </summary>
        public const double MinimumDCLinkAdditionalPower = -99999999.0;

        /// <summary>
        /// Maximum value of AdditionalPower
        /// </summary>
        public const double MaximumDCLinkAdditionalPower = 99999999.0;

        /// <summary>
        /// Minimum value of AdditionalPower shown in the tooltip
        /// </summary>
        public const double MinimumDCLinkAdditionalPowerToolTip = -99999.99;

        /// <summary>
        /// Maximum value of AdditionalPower shown in the tooltip
        /// </summary>
        public const double MaximumDCLinkAdditionalPowerToolTip = 99999.99;
    }
}
