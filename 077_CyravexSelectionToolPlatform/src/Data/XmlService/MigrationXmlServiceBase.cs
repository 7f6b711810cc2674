/*
 * Answers MLFB migration queries from an XML mapping file whose path a subclass supplies, and
 * lists module upgrades from a fixed upgrades file. Lookups read the mapping through _xmlCache and
 * find a context element named after the MLFB. They turn that context's alternative elements into
 * a MigrationTargetInfo, selecting the first alternative when there is one. A single lookup can be
 * scoped by a source and target device family. The batch method searches every context on a task,
 * reports progress through ItemsMigratedChanged and hands its results to a callback. Lookup
 * exceptions are logged and become null results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Threading.Tasks;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Reflection;
using Cyravex.Logging;

namespace Cyravex.SelectionTool.Platform.Data.XmlService;

public abstract class MigrationXmlServiceBase : IMigrationService
{
    #region Constants

    protected struct Xml
    {
        public struct Attributes
        {
            public const string MigrationSource = "migrationSource";
            public const string MigrationTarget = "migrationTarget";
            public const string Name = "Name";

            public const string UpgradeModuleType = "moduleType";
            public const string UpgradeFrom = "from";
            public const string UpgradeTo = "to";

            public const string UpgradeSource = "source";
            public const string UpgradeTarget = "target";
            public const string UpgradeCount = "count";
        }

        public struct Elements
        {
            public const string MigrationMapping = "migrationMapping";
            public const string Context = "context";
            public const string Alternative = "alternative";
            public const string Mlfb = "mlfb";

            public const string Upgrade = "upgrade";
        }

        /// <summary>
        /// These keys are read as attribute names on a context element, not as element names.
        /// </summary>
        public struct Keys
        {
            public const string MlfbTarget = "MlfbTarget";
            public const string MigrationInformation = "MigrationInformation";
            public const string MigrationInformationType = "MigrationInformationType";
        }
    }

    #endregion Constants

    #region Fields

    private readonly XmlCache _xmlCache = new XmlCache();

    #endregion Fields

    #region Methods

    /// <summary>
    /// Each subclass names its own mapping file. The path is asked for on every lookup and is not
    /// stored here.
    /// </summary>
    protected abstract string GetPathToMappingXml();

    private XElement GetContext(string sourceDeviceFamily, string targetDeviceFamily, string articleMlfb)
    {
        // A mapping matches only if it has both attributes and both equal the given family names
        // exactly, case-sensitively. The first match in document order wins.
        var mapping = _xmlCache.ReadXmlFromCache(GetPathToMappingXml()).Descendants(Xml.Elements.MigrationMapping).FirstOrDefault(e =>
        {
            if (e.Attribute(Xml.Attributes.MigrationSource) != null)
            {
                if (e.Attribute(Xml.Attributes.MigrationSource)?.Value == sourceDeviceFamily)
                {
                    if (e.Attribute(Xml.Attributes.MigrationTarget) != null)
                    {
                        return e.Attribute(Xml.Attributes.MigrationTarget)?.Value == targetDeviceFamily;
                    }
                }
            }
            return false;
        });

        if (mapping == null)
        {
            // A missing family pair is an error. A missing MLFB context under a found pair just
            // yields null below.
            throw new FileFormatException("Invalid XML: No mapping defined for " + sourceDeviceFamily + "->" + targetDeviceFamily);
        }

        return mapping.Descendants(Xml.Elements.Context).FirstOrDefault(c => c.Attribute(Xml.Attributes.Name)?.Value == articleMlfb);
    }

    protected virtual string GetDataDirectory() => Path.Combine(AssemblyHelper.GetEntryAssemblyFolder(), "data");

    private static MigrationTargetInfo GetMappingForMlfb(XElement context, string mlfb)
    {
        var alternatives = context.Descendants(Xml.Elements.Alternative).ToList();

        var result = new MigrationTargetInfo
        {
            SourceMlfb = mlfb
        };

        // Alternatives are keyed by document position, with 0 for the first. A target counts as
        // available only when at least one alternative exists, and alternative 0 is the default
        // selection.
        if (alternatives.Any())
        {
            // Alternatives are sorted in XML in a way that priority is from first to last.
            var alternativesDictionary = new Dictionary<int, MigrationAlternative>();
            for (var i = 0; i < alternatives.Count; i++)
            {
                var migrationAlternative = new MigrationAlternative(alternatives[i].Descendants(Xml.Elements.Mlfb).Select(element => element.Value));
                alternativesDictionary[i] = migrationAlternative;
            }
            result.MigrationAlternatives = alternativesDictionary;
            result.SelectAlternative(0);
            result.MigrationTargetAvailable = true;
        }

        result.MigrationInformation = context.Attribute(Xml.Keys.MigrationInformation)?.Value;
        result.MigrationInformationType = context.Attribute(Xml.Keys.MigrationInformationType)?.Value;
        // A type of exactly "Error" (case-sensitive) turns availability off even when alternatives
        // exist. The information text is still copied.
        if (result.MigrationInformationType == "Error")
        {
            result.MigrationTargetAvailable = false;
        }

        return result;
    }

    /// <summary>
    /// Returns null for an MLFB that fails Mlfbs.IsValidMlfb. Otherwise it searches every context
    /// in the file by the normalized MLFB, ignoring which mapping holds it, and returns the first
    /// result with an available target. Contexts are evaluated lazily, so later ones are not built
    /// once a hit is found. With no such context the result is null.
    /// </summary>
    private MigrationTargetInfo GetMappingForMlfb(string articleMlfb)
    {
        if (!Mlfbs.IsValidMlfb(articleMlfb))
        {
            return null;
        }
        var normalizedArticleMlfb = Mlfbs.FormatMlfbForTst(articleMlfb);
        return _xmlCache.ReadXmlFromCache(GetPathToMappingXml()).Descendants(Xml.Elements.Context).Where(c => c.Attribute(Xml.Attributes.Name)?.Value == normalizedArticleMlfb)
            .Select(context => GetMappingForMlfb(context, normalizedArticleMlfb))
            .FirstOrDefault(m => m != null && m.MigrationTargetAvailable);
    }

    /// <summary>
    /// Parses case-insensitively. A missing attribute or unparsable text yields null instead of an
    /// exception.
    /// </summary>
    private static T? ParseAttributeToEnum<T>(XElement alternative, string name) where T : struct
    {
        if (Enum.TryParse(alternative.Attribute(name)?.Value, true, out T value))
        {
            return value;
        }
        return null;
    }

    private void RaiseCounterChanged(int migrationCounter, int maxMigrationCount)
    {
        ItemsMigratedChanged?.Invoke(migrationCounter, maxMigrationCount);
    }
    #endregion Methods

    #region interface IMigrationService

    /// <summary>
    /// An iterator: the upgrades file is loaded when enumeration starts, again on each new
    /// enumeration, and without _xmlCache. Upgrade elements missing any of the five values are
    /// skipped without notice.
    /// </summary>
    public IEnumerable<MigrationUpgrade> GetUpgrades()
    {
        var xDocument = XElement.Load(Path.Combine(GetDataDirectory(),"Other", "MigrationUpgrades.xml"));
        foreach (var upgrade in xDocument.Descendants(Xml.Elements.Upgrade))
        {
            var moduleType = ParseAttributeToEnum<ModuleType>(upgrade, Xml.Attributes.UpgradeModuleType);
            var from = ParseAttributeToEnum<FeatureKind>(upgrade, Xml.Attributes.UpgradeFrom);
            var to = ParseAttributeToEnum<FeatureKind>(upgrade, Xml.Attributes.UpgradeTo);
            var source = upgrade.Attribute(Xml.Attributes.UpgradeSource)?.Value;
            var target = upgrade.Attribute(Xml.Attributes.UpgradeTarget)?.Value;
            if (moduleType != null && from != null && to != null && source != null && target != null)
            {
                yield return new MigrationUpgrade(source, target, moduleType.Value, from.Value, to.Value);
            }
        }
    }

    public event Action<int, int> ItemsMigratedChanged;

    /// <summary>
    /// Returns at once, because the work runs in a task started by Task.Factory.StartNew. The input
    /// is enumerated once into a list so its count can serve as the progress total. Each MLFB gets
    /// exactly one pair, in input order and including duplicates. A failed lookup is logged and
    /// stored as null, so the remaining items still run. Progress is raised from the task after
    /// each item; for three MLFBs it reports (1,3), (2,3), (3,3). The callback receives the full
    /// list in a continuation.
    /// </summary>
    public void GetMappingsForMultibleMlfb(IEnumerable<string> articleMlfbList, Action<IList<KeyValuePair<string, MigrationTargetInfo>>> callbackAction)
    {
        Task.Factory.StartNew(() =>
        {
            var articleMlfbListCount = articleMlfbList as IList<string> ?? articleMlfbList.ToList();
            var maxMigrationCount = articleMlfbListCount.Count;

            var migrationCounter = 0;
            var migrationList = new List<KeyValuePair<string, MigrationTargetInfo>>();
            foreach (var mlfb in articleMlfbListCount)
            {
                MigrationTargetInfo migrationInformation;
                try
                {
                    migrationInformation = GetMappingForMlfb(mlfb);
                }
                catch (Exception exception)
                {
                    GLog.Warning($"Exception in MigrationXmlService ({mlfb}): {exception.Message}", exception);
                    migrationInformation = null;
                }
                migrationList.Add(new KeyValuePair<string, MigrationTargetInfo>(mlfb, migrationInformation));

                RaiseCounterChanged(++migrationCounter, maxMigrationCount);

            }

            return migrationList;
        }).ContinueWith(result => { callbackAction(result.Result); });
    }

    public MigrationTargetInfo GetMappingForMlfb(string sourceDeviceFamily, string targetDeviceFamily, string articleMlfb)
    {
        // Underscores and spaces are stripped before comparison with the mapping attributes, so
        // "Family_A 1" becomes "FamilyA1". This runs outside the try, so a null family name throws
        // to the caller.
        sourceDeviceFamily = sourceDeviceFamily.Replace("_", "").Replace(" ", "");
        targetDeviceFamily = targetDeviceFamily.Replace("_", "").Replace(" ", "");

        try
        {
            var context = GetContext(sourceDeviceFamily, targetDeviceFamily, articleMlfb);
            // Unlike the batch path, this path neither validates nor normalizes the MLFB. A null
            // result means either no context was found or an exception was logged, including the
            // FileFormatException for an unknown family pair.
            return context == null ? null : GetMappingForMlfb(context, articleMlfb);
        }
        catch (Exception exception)
        {
            GLog.Warning($"Exception in MigrationXmlService ({articleMlfb}: {sourceDeviceFamily} -> {targetDeviceFamily}): {exception.Message}", exception);
            return null;
        }
    }

    #endregion interface IMigrationService
}
