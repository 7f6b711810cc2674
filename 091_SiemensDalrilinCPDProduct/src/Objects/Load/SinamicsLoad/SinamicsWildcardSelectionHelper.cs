using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Siemens.Dalrilin.CableDimensioning.Helpers;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.CPD.LineSideDevices;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;

/// <summary>
/// Utility class that discovers available SINAMICS devices from table values.
/// </summary>
public class SinamicsWildcardSelectionHelper
{
    private readonly ICultureProvider m_CultureProvider;

    /// <summary>
    /// Initializes a new instance of the <see cref="SinamicsWildcardSelectionHelper" /> class from a culture-provider.
    /// </summary>
    /// <param name="cultureProvider">Culture provider.</param>
    public SinamicsWildcardSelectionHelper(ICultureProvider cultureProvider)
    {
        // Fails at construction so a missing provider is not first noticed deep inside a
        // background lookup.
        m_CultureProvider = cultureProvider ?? throw new ArgumentNullException(nameof(cultureProvider));
    }

    /// <summary>
    /// Asynchronously gets all <see cref="SinamicsTableEntry"/> entries – grouped by their respective wildcards – on basis of a 5 or 9 digit MLFB and an <see cref="ICpdInfeed"/> instance.
    /// </summary>
    /// <param name="mlfbPart">5 or 9 digit MLFB.</param>
    /// <param name="infeed">Infeed instance as basis for line side voltage and max installation altitude.</param>
    /// <param name="cancellationToken">Optional cancellation token.</param>
    /// <returns>Awaitable collection of table entries grouped by wildcard (as <see cref="IReadOnlyList{T}"/>).</returns>
    /// <exception cref="ArgumentNullException">Thrown if <paramref name="infeed"/> is null.</exception>
    public virtual async Task<IReadOnlyList<GroupedSinamicsTableEntry>> GetTableEntriesAsync(string mlfbPart, IInfeedIec infeed, CancellationToken cancellationToken = default)
    {
        if (infeed == null)
        {
            throw new ArgumentNullException(nameof(infeed));
        }

        try
        {
            // The table scan runs on the thread pool to keep the caller free; ToList copies the
            // result into a fresh list. The cast requires the infeed to also implement ICpdInfeed,
            // otherwise it throws InvalidCastException.
            return (await Task.Run(() => GetTableEntries(mlfbPart, (ICpdInfeed)infeed, cancellationToken)).ConfigureAwait(false)).ToList();
        }
        catch (OperationCanceledException)
        {
            // Cancellation is reported as an empty result, not an exception, so callers cannot
            // tell it apart from "no matching drives".
            return Array.Empty<GroupedSinamicsTableEntry>();
        }
    }

    /// <summary>
    /// Gets all <see cref="SinamicsTableEntry"/> entries – grouped by their respective wildcards – on basis of a 5 or 9 digit MLFB and an <see cref="ICpdInfeed"/> instance.
    /// </summary>
    /// <param name="mlfbPart">5 or 9 digit MLFB.</param>
    /// <param name="infeed">Infeed instance as basis for line side voltage and max installation altitude.</param>
    /// <param name="cancellationToken">Optional cancellation token.</param>
    /// <returns>A collection of table entries grouped by wildcard.</returns>
    /// <exception cref="ArgumentNullException">Thrown if <paramref name="infeed"/> is null.</exception>
    public virtual IReadOnlyList<GroupedSinamicsTableEntry> GetTableEntries(string mlfbPart, ICpdInfeed infeed, CancellationToken cancellationToken = default)
    {
        if (infeed == null)
        {
            throw new ArgumentNullException(nameof(infeed));
        }

        // Altitude is converted to whole meters because the derating lookup takes an int.
        var maxAltitude = infeed.MaximumInstallationAltitude.GetInt(Unit.Meter);
        var infeedVoltage = BaseNetVoltage.CreateFromInfeed(infeed);
        return GetTableEntries(mlfbPart, maxAltitude, infeedVoltage.NetStandard, infeedVoltage, cancellationToken);
    }

    /// <summary>
    /// Scans table values for entries matching the wildcard and line side device.
    /// 
    /// The larger of the maximum installation altitudes of the line side device and the infeed is used.
    /// </summary>
    /// <param name="frequencyConverter">Line side device to get a table entry for (instead of having to match a MLFB).</param>
    /// <param name="infeed">Infeed to restrict total voltage (from line side component of MLFB) and max installation altitude.</param>
    /// <param name="cancellationToken">Optional cancellation token.</param>
    /// <returns><see cref="SinamicsTableEntry"/> instance or <see langword="null"/> (unsupported combination).</returns>
    /// <exception cref="ArgumentNullException">If <paramref name="frequencyConverter"/> or <paramref name="infeed"/> are null.</exception>
    public virtual SinamicsTableEntry GetBestFittingTableEntry(ILineSideDevice frequencyConverter, ICpdInfeed infeed, CancellationToken cancellationToken = default)
    {
        ArgumentValidator.AssertNotNull(frequencyConverter, nameof(frequencyConverter));
        return GetBestFittingTableEntry(frequencyConverter.Mlfb, frequencyConverter, infeed, cancellationToken);
    }

    /// <summary>
    /// Scans table values for entries matching the wildcard and line side device.
    /// 
    /// The larger of the maximum installation altitudes of the line side device and the infeed is used.
    /// </summary>
    /// <param name="mlbPart">5 or 9 digit MLFB part.</param>
    /// <param name="infeed">Infeed to restrict total voltage (from line side component of MLFB) and max installation altitude.</param>
    /// <param name="cancellationToken">Optional cancellation token.</param>
    /// <param name="frequencyConverter">Line side device to get a table entry for (instead of having to match a MLFB).</param>
    /// <returns><see cref="SinamicsTableEntry"/> instance or <see langword="null"/> (unsupported combination).</returns>
    /// <exception cref="ArgumentNullException">If <paramref name="frequencyConverter"/> or <paramref name="infeed"/> are null.</exception>
    public virtual SinamicsTableEntry GetBestFittingTableEntry(string mlbPart, ILineSideDevice frequencyConverter, ICpdInfeed infeed, CancellationToken cancellationToken = default)
    {
        ArgumentValidator.AssertNotNull(frequencyConverter, nameof(frequencyConverter));
        ArgumentValidator.AssertNotNull(infeed, nameof(infeed));

        // An empty or null order number has no table to match, so null means unsupported rather
        // than an error.
        if (string.IsNullOrEmpty(mlbPart))
        {
            return null;
        }

        var devMaxAltitudeFromInfeed = infeed.MaximumInstallationAltitude.GetInt(Unit.Meter);
        // The higher altitude wins, so derating is never computed for less altitude than either
        // side allows.
        var maxAltitude = Math.Max(frequencyConverter.MaxInstallationAltitude, devMaxAltitudeFromInfeed);

        var infeedVoltage = BaseNetVoltage.CreateFromInfeed(infeed);
        var allEntries = GetTableEntries(mlbPart, maxAltitude, infeedVoltage.NetStandard, infeedVoltage, cancellationToken);

        // RatedPower is in watts while table powers are in kW with two decimals, e.g. 2200 W
        // matches 2.2; IsEqual is used to avoid exact floating-point comparison. The first match
        // in power, phase, current order is returned.
        return allEntries.SelectMany(e => e.Entries).FirstOrDefault(e => e.Power.IsEqual(frequencyConverter.RatedPower / 1000d) // Watt to kW
                                                                       && e.PhaseConnection == frequencyConverter.Phases);
    }

    /// <summary>
    /// Scans table values for entries matching the wildcard, maximum altitude, net standard and voltage range (matching minima in each entry to <paramref name="infeedVoltage"/>).
    /// </summary>
    /// <param name="mlfbPart">5 or 9 digit MLFB.</param>
    /// <param name="maxAltitude">Maximum installation altitude in meters.</param>
    /// <param name="netStandard">Net standard to get only matching entries from table values.</param>
    /// <param name="infeedVoltage">Available voltage (classification).</param>
    /// <param name="cancellationToken">Optional cancellation token.</param>
    /// <returns>A collection of table entries grouped by wildcard.</returns>
    private IReadOnlyList<GroupedSinamicsTableEntry> GetTableEntries(string mlfbPart, int maxAltitude, NetStandard netStandard, BaseNetVoltage infeedVoltage, CancellationToken cancellationToken)
    {
        var deviceDataSinamics = new DeviceDataSinamics();
        var sinamicsProperties = deviceDataSinamics.GetSupportedEntries((MlfbRegex)mlfbPart, netStandard, infeedVoltage, cancellationToken);
        var tableEntries = new List<SinamicsTableEntry>();

        foreach (var property in sinamicsProperties)
        {
            var product = property.SinamicType;
            // Table power is in watts; rounding to two decimals keeps grouping and matching
            // stable, e.g. 1500 W gives 1.5.
            var powerInKw = Math.Round(property.Power / 1000d, 2);

            switch (property.PhaseCount)
            {
                case PhasesSinamicsProtDevices.One:
                    AddToTableEntries(maxAltitude, deviceDataSinamics, tableEntries, property, product, powerInKw, property.LinesideCurrentOnePhase, 1);
                    break;

                case PhasesSinamicsProtDevices.Two:
                    // Two-phase rows are rejected loudly instead of being skipped silently.
                    throw new InvalidOperationException("2 phase is currently not supported for SINAMICS");

                case PhasesSinamicsProtDevices.Three:
                    AddToTableEntries(maxAltitude, deviceDataSinamics, tableEntries, property, product, powerInKw, property.LinesideCurrentThreePhase, 3);
                    break;

                case PhasesSinamicsProtDevices.OneOrThree:
                    // Dual-rated rows yield both a three-phase and a one-phase entry; when no
                    // three-phase current is listed, the one-phase current stands in.
                    var threePhaseCurrent = property.LinesideCurrentThreePhase > 0 ? property.LinesideCurrentThreePhase : property.LinesideCurrentOnePhase;
                    AddToTableEntries(maxAltitude, deviceDataSinamics, tableEntries, property, product, powerInKw, threePhaseCurrent, 3);
                    AddToTableEntries(maxAltitude, deviceDataSinamics, tableEntries, property, product, powerInKw, property.LinesideCurrentOnePhase, 1);
                    break;
            }
        }

        var culture = m_CultureProvider.GetCurrentCulture();
        // Groups by the dashed pattern so formatting variants of one wildcard merge; within a
        // group the order is power, then phase, then current, which the first-match lookup relies
        // on.
        var entries = tableEntries
                      .GroupBy(entry => entry.Wildcard.DashedWithTerminals)
                      .Select(g => new GroupedSinamicsTableEntry((MlfbRegex)g.Key, culture, g.OrderBy(x => x.Power)
                                                                                   .ThenBy(x => x.PhaseConnection)
                                                                                   .ThenBy(x => x.Current)
                                                                                   .ToArray()))
                      .ToArray();

        return entries;
    }

    private static void AddToTableEntries(int maxAltitude, DeviceDataSinamics deviceData, List<SinamicsTableEntry> tableEntries, SinamicsProperties property, string mlfb, double power, double current, int phase)
    {
        // Entries whose derating fails for the altitude are dropped, so high altitudes can shrink
        // the list.
        if (deviceData.TryGetLinesideCurrentDerated(current, maxAltitude, 0, out var deratedLinesideCurrent, out var _))
        {
            var newEntry = new SinamicsTableEntry(
                (MlfbRegex)mlfb,
                property.SinamicsProduct,
                phase,
                power,
                current,
                MathExtensions.RoundDown(deratedLinesideCurrent, 2))
            {
                Identifier = string.Join(',', property.EntryIds)
            };
            tableEntries.Add(newEntry);
        }
    }
}
