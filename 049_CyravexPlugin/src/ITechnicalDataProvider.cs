using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin
{
    /// <summary>
    ///   Provides object for accessing technical product data.
    /// </summary>
    [PublicAPI]
    public interface ITechnicalDataProvider
    {
        /// <summary>
        /// Optional; callers of the default implementation get an InvalidOperationException, not an
        /// empty result.
        /// </summary>
        IEnumerable<DeviceType> GetDeviceTypesForMlfb(string mlfb)
            => throw new InvalidOperationException("This method is not supported.");

        /// <summary>
        /// Search for mlfbs matching a regular expression pattern.
        /// </summary>
        /// <param name="searchPattern">Search pattern represented as a regular expression.</param>
        /// <returns>Enumeration of mlfbs matching the pattern.</returns>
        IEnumerable<ArticleNumber> FindArticles(Regex searchPattern);

        /// <summary>
        /// Returns the amount of current a network interface consumes if the port is active (power socket must be plugged in).
        /// </summary>
        /// <param name="networkInterface">Network interface the current should be calculated for.</param>
        /// <returns>The current in Ampere</returns>
        ValueWithUnit GetCurrentConsumption(IReadOnlyNetworkInterface networkInterface);

        /// <summary>
        /// Returns the maximum power the given network interface may consumes if the port is deactivated (power socket is not plugged in).
        /// </summary>
        /// <param name="networkInterface">Network interface the power should be calculated for.</param>
        /// <returns>The power in Miliwatt</returns>
        ValueWithUnit GetCurrentConsumptionMax(IReadOnlyNetworkInterface networkInterface);

        /// <summary>
        /// Gets a specific property value (value and unit) for an mlfb.
        /// </summary>
        /// <param name="mlfb">mlfb the value should be retrieved of.</param>
        /// <param name="pmdKey">PMD-Key the value should be retrieved of.</param>
        /// <returns>Null value with the corresponding unit if PMD-key is not known or property not existing for the included article.</returns>
        ValueWithUnit GetValue(string mlfb, string pmdKey);

        /// <summary>
        /// Gets a specific property value (value and unit) for an mlfb.
        /// Used if Legacy Provider functions won't work because mlfb is not unique (example: controller with memory card/battery included).
        /// </summary>
        /// <param name="mlfb">mlfb the value should be retrieved of.</param>
        /// <param name="pmdKey">PMD-Key the value should be retrieved of.</param>
        /// <returns>Null value with the corresponding unit if PMD-key is not known or property not existing for the included article.</returns>
        ValueWithUnit GetValue(ArticleNumber mlfb, string pmdKey);
    }
}
