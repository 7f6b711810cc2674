/*
 * Upgrades a saved safety-evaluation graph from older releases by running a chain of repair steps,
 * chosen by the version the data was saved with. RepairSolutionGraph drives the chain. Most
 * repairs load the group model through Persistence and SafetyValuesService, change groups or
 * article and device properties on the graph, and then save the model back. Safety values and use
 * cases are stored as JSON strings in article and device properties under the key constants, so
 * later repairs depend on earlier ones having already moved or removed those properties. Groups
 * that get removed are collected as AutoRemoveChange records and reported through the violation
 * updater.
 */
using Cyravex.Business.SelectionTool.Extensions;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluatePerformanceLevel;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;
using Newtonsoft.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Group = Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model.Group;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.OldVersionMigration;

public static class SafetyValuesMigrationHelper
{
    /// <summary>
    /// Property that held one serialized SafetyValues object per article or per device before
    /// values were split by subsystem.
    /// </summary>
    public const string LegacySafetyValuesKey = "SafetyEvaluation.SafetyValues";
    /// <summary>
    /// Per-subsystem property whose JSON object uses the use case identifier as its first property
    /// name, as read by GetArticleUseCaseId.
    /// </summary>
    public const string SafetyValuesDetectionKey = "SafetyEvaluation.SafetyValues.Detection";
    public const string SafetyValuesEvaluationKey = "SafetyEvaluation.SafetyValues.Evaluation";
    public const string SafetyValuesReactionKey = "SafetyEvaluation.SafetyValues.Reaction";

    /// <summary>
    /// Returns null for a null article, and also when neither the article nor its device carries
    /// the legacy property.
    /// </summary>
    private static SafetyValues? LegacyLoadSafetyValues(IReadOnlyArticle? article)
    {
        if (article == null)
        {
            return null;
        }

        var rawSafetyValues = article.GetProperty(LegacySafetyValuesKey);

        // In the old StV System the SafetyValues could only be set per device.
        if (string.IsNullOrEmpty(rawSafetyValues))
        {
            return LegacyLoadSafetyValues(article.GetDevice());
        }

        return JsonConvert.DeserializeObject<SafetyValues>(rawSafetyValues);
    }

    /// <summary>
    /// In the old StV System the SafetyValues could only be set per device.
    /// </summary>
    private static SafetyValues? LegacyLoadSafetyValues(IReadOnlyDevice? device)
    {
        if (device == null)
        {
            return null;
        }

        var rawSafetyValues = device.GetProperty(LegacySafetyValuesKey);

        return string.IsNullOrEmpty(rawSafetyValues) ? null : JsonConvert.DeserializeObject<SafetyValues>(rawSafetyValues);
    }

    /// <summary>
    /// Each check is independent, so data from a very old version runs every later repair in this
    /// order. Earlier steps must finish first: for example, the 2022 step turns the legacy key into
    /// per-use-case values that the 2024 and 2025 steps then move, dedupe or delete.
    /// </summary>
    public static void RepairSolutionGraph(IGraph graph, Version sourceVersion, VdmaCollection vdmaCollection, ITranslatorFactory translatorFactory, IAutoChangesViolationUpdater autoChangesViolationUpdater, PluginModule module)
    {
        if (sourceVersion < new Version("2020.8.0.0"))
        {
            RepairV2020_08_0_0(graph);
        }

        if (sourceVersion < new Version("2023.1.0.0"))
        {
            RepairV2022_11_0_0(graph, vdmaCollection);
        }

        if (sourceVersion < new Version("2024.10.0.0"))
        {
            RepairV2024_09_0_0(graph, vdmaCollection, translatorFactory);
        }

        if (sourceVersion < new Version("2024.12.0.0"))
        {
            RepairV2024_11_0_0(graph, vdmaCollection, autoChangesViolationUpdater, module);
        }

        if (sourceVersion < new Version("2025.3.0"))
        {
            RepairV2025_3_0_0(graph, vdmaCollection, autoChangesViolationUpdater, module);
        }

        if (sourceVersion < new Version("2025.4.0.0"))
        {
            RepairV2025_4_0_0(graph, vdmaCollection);
        }
    }

    /// <summary>
    /// Recomputes the required performance level of every ISO 13849-1 function currently at PL b
    /// from its stored risk-graph inputs.
    /// </summary>
    private static void RepairV2025_4_0_0(IGraph graph, VdmaCollection vdmaCollection)
    {
        var safetyValuesService = new SafetyValuesService(vdmaCollection, graph);
        var persistence = new Persistence();
        var root = persistence.LoadRoot(graph, safetyValuesService);

        // The query is lazy but only reads the loaded root, so changing RequiredPerformanceLevel
        // inside the loop does not change which functions it yields.
        var functions = root.Areas.SelectMany(a => a.Functions)
            .Where(f => f.Standard == SafetyStandard.Iso138491 && f.RequiredPerformanceLevel == PerformanceLevel.PlB);

        foreach (var function in functions)
        {
            // A function without stored evaluation inputs keeps its current level untouched.
            var model = function.PerformanceLevelEvaluationLevels;
            if (model != null)
            {
                // PlB legacy hack. Do not use "SetModel()", because it also increases "ValueChangedWithoutApplying".
                model = new EvaluatePerformanceLevelModel(null)
                {
                    Severity = model.Severity,
                    Frequency = model.Frequency,
                    LikelyhoodOfAvoidance = model.LikelyhoodOfAvoidance,
                    LikelihoodOfAvoidanceModel = model.LikelihoodOfAvoidanceModel,
                    LowProbabilityOfOccurence = model.LowProbabilityOfOccurence,
                };
                // Only the level is written back; the freshly built model is discarded and the
                // function keeps its original evaluation model.
                function.RequiredPerformanceLevel = model.RequiredLevel;
            }
        }

        persistence.Save(graph, root);
    }

    /// <summary>
    /// This repair is based on the implementation of <see cref="RepairV2024_11_0_0"/>, but wholesale removes SafetyValues of article configurations that don't fit the current use case, no matter if there were one or multiple SafetyValues
    /// </summary>
    private static void RepairV2025_3_0_0(IGraph graph, VdmaCollection vdmaCollection, IAutoChangesViolationUpdater autoChangesViolationUpdater, PluginModule module)
    {
        var safetyValuesService = new SafetyValuesService(vdmaCollection, graph);
        var persistence = new Persistence();
        var root = persistence.LoadRoot(graph, safetyValuesService);

        // Runs first, so groups on other-device articles lose their per-group values before any
        // use-case checks.
        RemoveSafetyValuesFromOtherDeviceGroups(graph, root);

        // The visitors take a snapshot of every group per subsystem across all functions before
        // anything is removed, so the per-article counts used by the mismatch check reflect the
        // state before migration.
        var detectionVisitor = new GetAllGroupsVisitor(SubsystemType.Detection);
        var evaluationVisitor = new GetAllGroupsVisitor(SubsystemType.Evaluation);
        var reactionVisitor = new GetAllGroupsVisitor(SubsystemType.Reaction);
        root.Accept(detectionVisitor);
        root.Accept(evaluationVisitor);
        root.Accept(reactionVisitor);

        var autoRemoveChanges = new List<AutoRemoveChange>();
        foreach (var function in root.Areas.SelectMany(area => area.Functions))
        {
            // AddRange enumerates the lazy iterator straight away, so the groups are removed here,
            // function by function.
            autoRemoveChanges.AddRange(RemoveGroupsWithSafetyValuesUseCaseMismatch(graph, function, function.DetectionGroups, SafetyValuesDetectionKey, detectionVisitor));
            autoRemoveChanges.AddRange(RemoveGroupsWithSafetyValuesUseCaseMismatch(graph, function, function.EvaluationGroups, SafetyValuesEvaluationKey, evaluationVisitor));
            autoRemoveChanges.AddRange(RemoveGroupsWithSafetyValuesUseCaseMismatch(graph, function, function.ReactionGroups, SafetyValuesReactionKey, reactionVisitor));
        }

        foreach (var function in root.Areas.SelectMany(area => area.Functions))
        {
            autoRemoveChanges.AddRange(RemoveGroupsWithDuplicateUseCases(graph, function, function.DetectionGroups));
            autoRemoveChanges.AddRange(RemoveGroupsWithDuplicateUseCases(graph, function, function.EvaluationGroups));
            autoRemoveChanges.AddRange(RemoveGroupsWithDuplicateUseCases(graph, function, function.ReactionGroups));
        }

        // Must come after the mismatch pass, because that pass reads these very per-subsystem
        // properties to find each article's use case.
        RemoveSafetyValuesFromNonOtherDeviceArticles(graph);

        // Violations are registered and reported only when at least one group was removed; the
        // model is saved either way.
        if (autoRemoveChanges.Any())
        {
            autoChangesViolationUpdater.Register(root);
            autoChangesViolationUpdater.Register(module);
            autoChangesViolationUpdater.Report(autoRemoveChanges);
        }

        persistence.Save(graph, root);
    }

    /// <summary>
    /// Keeps the first group for each pair of use case identifier and article id and removes every
    /// later one. Example: three groups for article A with use case X give two removals and two
    /// change records. The iterator is lazy, so nothing is removed until the caller enumerates it.
    /// </summary>
    private static IEnumerable<AutoRemoveChange> RemoveGroupsWithDuplicateUseCases(IGraph graph, Function function, List<GroupBase> groups)
    {
        // Only consider OtherDeviceGroups; groups of other types won't have safetyValues which means that they all will have the same UseCase.Identifier
        var duplicatedGroups = GetNonOtherDeviceGroups(graph, groups)
            .GroupBy(g => (g.UseCase?.Identifier, g.ArticleId))
            .SelectMany(g => g.Skip(1))
            .ToList();

        foreach (var group in duplicatedGroups)
        {
            // A group that is not a top-level entry must sit inside a channel of a two-channel
            // group, so it is removed from there.
            if (!groups.Remove(group))
            {
                RemoveFromTwoChannelGroups(groups, group);
            }

            yield return CreateAutoRemoveChange(group, function);
        }
    }

    /// <summary>
    /// Tries the removal on both channels of every two-channel group in the list, because the
    /// caller does not know which one holds the group.
    /// </summary>
    private static void RemoveFromTwoChannelGroups(List<GroupBase> groups, Group group)
    {
        foreach (var twoChannelGroup in groups.OfType<TwoChannelGroup>())
        {
            twoChannelGroup.TopChannel.RemoveFromGroups(group, true);
            twoChannelGroup.BottomChannel.RemoveFromGroups(group, true);
        }
    }

    /// <summary>
    /// Flattens a group entry into its plain groups: both channels for a two-channel group, the
    /// group itself otherwise, and nothing for any other subtype. Channel lists can hold null
    /// entries, which callers filter out.
    /// </summary>
    private static IEnumerable<Group> GetAllGroups(GroupBase groupBase)
    {
        if (groupBase is TwoChannelGroup twoChannelGroup)
        {
            return twoChannelGroup.TopChannel.Groups.Concat(twoChannelGroup.BottomChannel.Groups);
        }

        if (groupBase is Group group)
        {
            return [group];
        }

        return [];
    }

    /// <summary>
    /// Removes groups whose use case does not match the one recorded on their article for this
    /// subsystem. Example: the article property holds {"UC1": ...} and the group's use case is UC2,
    /// so the group is removed. A group is kept when the article has no property for this key and
    /// all of the article's groups in this subsystem share one use case identifier.
    /// </summary>
    private static IEnumerable<AutoRemoveChange> RemoveGroupsWithSafetyValuesUseCaseMismatch(IGraph graph, Function function, List<GroupBase> groups, string key, GetAllGroupsVisitor visitor)
    {
        var safetyGroups = GetNonOtherDeviceGroups(graph, groups)
            .ToList();

        foreach (var group in safetyGroups)
        {
            var article = graph.GetArticle(group.ArticleId);

            // Articles on other devices are left alone here; their values were handled by
            // RemoveSafetyValuesFromOtherDeviceGroups.
            if (OtherDeviceAdapter.IsOtherDevice(article.GetDevice()))
            {
                continue;
            }

            var articleUseCaseId = GetArticleUseCaseId(key, article);

            // A group without a use case skips this match and goes straight to the count check
            // below.
            if (group.UseCase != null && HaveSameUseCaseIdentifier(group, articleUseCaseId))
            {
                continue;
            }

            // Counts how many distinct use case identifiers this article has across the whole root
            // for the visitor's subsystem, including groups in other functions. A null identifier
            // counts as one value.
            var articleGroupsCount = visitor.Groups.Where(g => g.ArticleId == article.Id).ToList().GroupBy(g => g.UseCase?.Identifier).Count();
            var groupHasSafetyValues = !string.IsNullOrEmpty(articleUseCaseId);

            if (articleGroupsCount <= 1 && !groupHasSafetyValues)
            {
                continue;
            }

            if (!groups.Remove(group))
            {
                RemoveFromTwoChannelGroups(groups, group);
            }

            yield return CreateAutoRemoveChange(group, function);
        }
    }

    /// <summary>
    /// Returns null when the property is missing. An empty JSON object yields a null key, and JSON
    /// that is not an object makes AsObject throw.
    /// </summary>
    private static string GetArticleUseCaseId(string key, IArticle article)
    {
        var rawSafetyValues = article.GetProperty(key);

        if (rawSafetyValues == null)
        {
            return null!;
        }

        return JsonNode.Parse(rawSafetyValues!)!.AsObject().FirstOrDefault().Key;
    }

    private static IEnumerable<Group> GetNonOtherDeviceGroups(IGraph graph, List<GroupBase> groups)
    {
        // Channel lists can contain null, which GetAllGroups passes through, so the null check is
        // needed before reading ArticleId.
        return groups.SelectMany(GetAllGroups).Where(g => g != null && !OtherDeviceAdapter.IsSafetyArticle(graph.GetArticle(g.ArticleId)));
    }

    /// <summary>
    /// The group's Mlfb is reported as the order number and its name as the article name.
    /// </summary>
    private static AutoRemoveChange CreateAutoRemoveChange(Group group, Function function) => new()
    {
        ArticleName = group.Name,
        OrderNumber = group.Mlfb,
        Id = group.Id.ToString(),
        SubsystemType = group.SubsystemType.ToString(),
        FunctionId = function.Id,
    };

    /// <summary>
    /// The caller must ensure that group.UseCase is not null; the identifier itself may still be
    /// null.
    /// </summary>
    private static bool HaveSameUseCaseIdentifier(Group group, string? articleUseCaseId)
    {
        return AreEqualIdentifiers(group.UseCase.Identifier, articleUseCaseId);
    }

    /// <summary>
    /// <see cref="JsonConvert.DeserializeObject"/> (used by us) and <see cref="JsonNode"/> (used by the JUMBO) handle apostroph differently.
    /// <see cref="JsonConvert.DeserializeObject"/> replaces it with a &quot, while <see cref="JsonNode"/> leaves it as is.
    /// Also <see cref="FilterExtensions.IgnoreOnlySpecialCharactersAndNumbers"/> isn't perfect because the legacy SKU had a name with ()
    /// </summary>
    public static bool AreEqualIdentifiers(string? groupUseCaseId, string? articleUseCaseId)
    {
        // Two missing identifiers count as equal, and exactly one missing identifier counts as
        // different.
        if (groupUseCaseId == null && articleUseCaseId == null)
        {
            return true;
        }

        if (groupUseCaseId == null || articleUseCaseId == null)
        {
            return false;
        }

        // The replacement runs before the regex, so the letters of "&quot" are not left behind as
        // "quot" in the stripped article id.
        var safeArticleUseCaseId = articleUseCaseId.Replace("&quot", "\"");
        // Removes every character that is not an ASCII letter, digit, space or hyphen, so
        // punctuation differences (quotes, parentheses, apostrophes) do not matter. Example:
        // "Switch (2-ch) \"A\"" and "Switch 2-ch &quotA&quot" both become "Switch 2-ch A". Two ids
        // that differ only in punctuation therefore count as equal.
        var regex = new Regex("[^a-zA-Z0-9 -]");
        var strippedGroupUseCaseId = regex.Replace(groupUseCaseId, "");
        var strippedArticleUseCaseId = regex.Replace(safeArticleUseCaseId, "");

        return strippedGroupUseCaseId == strippedArticleUseCaseId;
    }

    /// <summary>
    /// Clears the per-group safety values of every group, whether top-level or inside a channel,
    /// whose article sits on an other device.
    /// </summary>
    private static void RemoveSafetyValuesFromOtherDeviceGroups(IGraph graph, Root root)
    {
        // Named groupsWithGroups because it still holds two-channel groups, which are expanded
        // into their channel groups next.
        var groupsWithGroups = root.Areas
            .SelectMany(x => x.Functions).SelectMany(x => x.AllGroups)
            .ToList();

        var twoChannelGroups = groupsWithGroups.OfType<TwoChannelGroup>().ToList();

        var groupsWithoutGroups = groupsWithGroups
            .OfType<Group>().ToList()
            .Concat(twoChannelGroups.SelectMany(x => x.BottomChannel.Groups))
            .Concat(twoChannelGroups.SelectMany(x => x.TopChannel.Groups))
            .FilterNull()
            .ToList();

        // This query is lazy and runs again inside Any for each group checked below.
        var otherSafetyArticlesIds = graph
            .GetArticles()
            .Where(a => OtherDeviceAdapter.IsOtherDevice(a.GetDevice()))
            .Select(x => x.Id);
        var safetyValuesGroupsWithDummyArticle = groupsWithoutGroups
            .Where(x => otherSafetyArticlesIds.Any(safetyArticleId => safetyArticleId == x.ArticleId));

        foreach (var group in safetyValuesGroupsWithDummyArticle)
        {
            group.SafetyValuesForJsonSerialization = null;
        }
    }

    /// <summary>
    /// Deletes all three per-subsystem properties from every article on devices that are not other
    /// devices. Articles on other devices keep theirs.
    /// </summary>
    private static void RemoveSafetyValuesFromNonOtherDeviceArticles(IGraph graph)
    {
        IEnumerable<IArticle> articles = graph.GetDevices()
            .Where(device => !OtherDeviceAdapter.IsOtherDevice(device))
            .SelectMany(device => device.GetAllArticles());

        foreach (var article in articles)
        {
            article.RemoveProperty(SafetyValuesDetectionKey);
            article.RemoveProperty(SafetyValuesEvaluationKey);
            article.RemoveProperty(SafetyValuesReactionKey);
        }
    }

    /// <summary>
    /// For each other device, only the first safety article is handled: it takes over the dummy
    /// article's per-subsystem values, and then any surplus values are cut back to one.
    /// </summary>
    private static void RepairV2024_11_0_0(IGraph graph, IVdmaCollection vdmaCollection, IAutoChangesViolationUpdater autoChangesViolationUpdater, PluginModule module)
    {
        var otherDevices = graph.GetDevices().Where(OtherDeviceAdapter.IsOtherDevice);

        var persistence = new Persistence();
        var safetyValuesService = new SafetyValuesService(vdmaCollection, graph);
        // The root is loaded once before the loop and saved once at the end, so changes made for
        // each device build up on the same model.
        var root = persistence.LoadRoot(graph, safetyValuesService);

        foreach (var otherDevice in otherDevices)
        {
            var safetyArticle = OtherDeviceAdapter.GetSafetyArticles(otherDevice).FirstOrDefault();
            if (safetyArticle == null)
            {
                continue;
            }

            // Move the SafetyValues from the DummyArticle to the SafetyArticle
            MoveSafetyValuesToSafetyArticle(otherDevice, safetyArticle);
            RemoveGroupsFromFunctionWhereArticlesHaveMultipleSafetyValues(graph, autoChangesViolationUpdater, module, persistence, safetyArticle, root, otherDevice);
        }

        persistence.Save(graph, root);
    }

    /// <summary>
    /// Gives every unnamed group a display name. The translated name for the article's Mlfb is used
    /// when present; otherwise the Mlfb itself is used, including when translatorFactory is null.
    /// Example: an empty name with no translation becomes the article's Mlfb.
    /// </summary>
    private static void RepairV2024_09_0_0(IGraph graph, VdmaCollection vdmaCollection, ITranslatorFactory? translatorFactory)
    {
        var safetyValuesService = new SafetyValuesService(vdmaCollection, graph);
        var persistence = new Persistence();
        var root = persistence.LoadRoot(graph, safetyValuesService);

        var groups = root.Areas
            .SelectMany(x => x.Functions)
            .SelectMany(x => x.AllGroups)
            .ToList();

        var groupsToFix = new List<Group>();
        foreach (var group in groups)
        {
            // A group that is neither a Group nor a TwoChannelGroup is not checked.
            if (group is Group g && string.IsNullOrEmpty(g.Name))
            {
                groupsToFix.Add(g);
            }

            if (group is TwoChannelGroup twoChannelGroup)
            {
                groupsToFix.AddRange(twoChannelGroup.TopChannel.Groups.Where(x => x != null && string.IsNullOrEmpty(x.Name)));
                groupsToFix.AddRange(twoChannelGroup.BottomChannel.Groups.Where(x => x != null && string.IsNullOrEmpty(x.Name)));
            }
        }

        foreach (var group in groupsToFix)
        {
            var article = graph.GetArticle(group.ArticleId);
            var translatedName = translatorFactory?.ForArticle(article.Mlfb);
            group.Name = translatedName?.Name != null && !string.IsNullOrEmpty(translatedName.Name) ? translatedName.Name : article.Mlfb;
        }

        persistence.Save(graph, root);
    }

    /// <summary>
    /// Recomputes the stored SIL of other-device safety articles from their PFHd and SIL claim
    /// limit, writing back only when the value changed. This step works on raw properties and does
    /// not load the group model.
    /// </summary>
    private static void RepairV2020_08_0_0(IGraph graph)
    {
        var persistence = new Persistence();
        var calculationKernel = new CalculationKernel();

        foreach (var otherDevice in graph.GetDevices().Where(OtherDeviceAdapter.IsOtherDevice))
        {
            var safetyArticle = OtherDeviceAdapter.GetSafetyArticles(otherDevice).FirstOrDefault();
            if (safetyArticle == null)
            {
                continue;
            }

            var safetyValues = LegacyLoadSafetyValues(safetyArticle);
            // Continues only when values exist, the standard is IEC 62061, and the calculation
            // mode is anything other than Sil.
            if (safetyValues is not { Norm: SafetyStandard.Iec62061, Calculation: not CalculationFaultrate.Sil })
            {
                continue;
            }

            // When the kernel gives no level, the result is treated as SafetyIntegrityLevel.None,
            // so a value with no computable level is saved as None if it differed.
            var newSil = calculationKernel.GetSafetyIntegrityLevel(safetyValues.Pfhd, safetyValues.GetSilCl()).ValueOr(SafetyIntegrityLevel.None);
            if (safetyValues.Sil != newSil)
            {
                safetyValues.Sil = newSil;
                persistence.Save(safetyArticle, new UseCase(), safetyValues);
            }
        }
    }

    /// <summary>
    /// Converts the single legacy SafetyValues property into values stored per use case. This
    /// covers articles flagged as safety articles and every article on a device that is not an
    /// other device.
    /// </summary>
    private static void RepairV2022_11_0_0(IGraph graph, VdmaCollection vdmaCollection)
    {
        var safetyValuesService = new SafetyValuesService(vdmaCollection, graph);
        var persistence = new Persistence();
        var root = persistence.LoadRoot(graph, safetyValuesService);

        // Lazy query over the graph. Removing the legacy property inside the loop does not change
        // its filter, which reads only the SafetyArticle flag and the device type.
        var safetyArticles = graph.GetArticles()
            .Where(a => a.GetProperty("SafetyArticle").IsTruthy() || (!OtherDeviceAdapter.IsOtherDevice(a.GetDevice())));
        var migratedArticles = new List<IArticle>();

        foreach (var safetyArticle in safetyArticles)
        {
            var legacySafetyValues = LegacyLoadSafetyValues(safetyArticle);
            if (legacySafetyValues == null)
            {
                continue;
            }

            var legacyDevice = safetyArticle.GetDevice();
            // The use case can be null. The values are still saved in that case, and only the
            // separate use-case save is skipped.
            var usecase = GetUseCase(vdmaCollection, safetyArticle, root, legacySafetyValues);
            // The manufacturer is set only for built-in use cases, using the built-in collection's
            // name; in every other case it is cleared.
            legacySafetyValues.Manufacturer = usecase is { IsBuiltIn: true } ? vdmaCollection.BuiltIn.Info.Name : null;
            persistence.Save(safetyArticle, usecase, legacySafetyValues);

            if (usecase != null)
            {
                persistence.Save(safetyArticle, usecase);
            }

            // The legacy keys are removed from both the article and its device, so this migration
            // does not run on them again. The device keys are removed once all articles are done.
            safetyArticle.RemoveProperty(LegacySafetyValuesKey);
            migratedArticles.Add(safetyArticle);
        }

        // Deferred to after the loop because LegacyLoadSafetyValues falls back to the device
        // property. Removing it earlier would hide the values from sibling articles that have none
        // of their own.
        foreach (var migratedArticle in migratedArticles)
        {
            var migratedDevice = migratedArticle.GetDevice();
            migratedDevice.RemoveProperty(LegacySafetyValuesKey);
            migratedDevice.RemoveProperty("SafetyEvaluation.UseCase");
        }
    }

    /// <summary>
    /// Does nothing when the article has at most one stored SafetyValues. Otherwise it records
    /// every plain group that uses the article, replaces the values with the first entry, and
    /// reports the affected groups.
    /// </summary>
    private static void RemoveGroupsFromFunctionWhereArticlesHaveMultipleSafetyValues(IGraph graph, IAutoChangesViolationUpdater autoChangesViolationUpdater, PluginModule module, Persistence persistence, IArticle safetyArticle, Root root, IDevice otherDevice)
    {
        var usedUseCase = persistence.LoadUseCase(safetyArticle);
        var allSafetyValues = persistence.LoadSafetyValues(safetyArticle).ToList();
        if (allSafetyValues.Count <= 1)
        {
            return;
        }

        var functions = root.Areas.SelectMany(x => x.Functions).ToList();
        // Only entries that are Group instances and reference this article are collected.
        var groups = functions.SelectMany(x => x.AllGroups).Where(g => g is Group group && group.ArticleId == safetyArticle.Id).ToList();

        var articleName = "";
        var autoRemoveChanges = new List<AutoRemoveChange>();
        foreach (var groupBase in groups)
        {
            // Single throws if the group is found in no function or in more than one.
            var function = functions.Single(f => f.AllGroups.Any(g => g.Id == groupBase.Id));
            if (groupBase is Group group)
            {
                // The order number is the first group's Mlfb for a real article. For a dummy
                // article it stays empty in every record.
                if (!OtherDeviceAdapter.IsDummyArticle(safetyArticle) && articleName == "")
                {
                    articleName = group.Mlfb;
                }

                autoRemoveChanges.Add(new AutoRemoveChange
                {
                    ArticleName = group.Name,
                    OrderNumber = articleName,
                    Id = group.Id.ToString(),
                    SubsystemType = group.SubsystemType.ToString(),
                    FunctionId = function.Id,
                });
            }
        }

        // Keeps only the first SafetyValues together with the article's current use case.
        persistence.ReplaceSafetyValues(otherDevice, safetyArticle, usedUseCase, allSafetyValues.First(), graph, root);

        // RemoveGroupsFromFunctionWhereArticlesHaveMultipleSafetyValues isn't actually a migration. It fixes data, because SafetyValues were incorrectly distributed. So this is the earliest point in time where we can report the violations.
        autoChangesViolationUpdater.Register(root);
        autoChangesViolationUpdater.Register(module);
        autoChangesViolationUpdater.Report(autoRemoveChanges);
    }

    /// <summary>
    /// Does nothing when the device has no dummy article, or when the dummy article is the safety
    /// article itself.
    /// </summary>
    private static void MoveSafetyValuesToSafetyArticle(IDevice device, IArticle safetyArticle)
    {
        var dummyArticle = device.GetAllArticles().FirstOrDefault(OtherDeviceAdapter.IsDummyArticle);

        if (dummyArticle == null)
        {
            return;
        }

        if (dummyArticle.Id == safetyArticle.Id)
        {
            return;
        }

        MoveProperty(dummyArticle, safetyArticle, SafetyValuesDetectionKey);
        MoveProperty(dummyArticle, safetyArticle, SafetyValuesEvaluationKey);
        MoveProperty(dummyArticle, safetyArticle, SafetyValuesReactionKey);
    }

    /// <summary>
    /// Values already on the target win. Example: if the target holds Detection values, the
    /// source's Detection values are deleted and not copied. An empty source leaves both articles
    /// unchanged.
    /// </summary>
    private static void MoveProperty(IArticle from, IArticle to, string key)
    {
        if (!string.IsNullOrEmpty(to.GetProperty(key)))
        {
            from.RemoveProperty(key);
            return;
        }

        var rawProperty = from.GetProperty(key);
        if (string.IsNullOrEmpty(rawProperty))
        {
            return;
        }

        from.RemoveProperty(key);
        to.SetProperty(key, rawProperty!);
    }

    /// <summary>
    /// Resolves a use case in three stages. First it takes one from a group that references the
    /// article; then the device's legacy use case property; then the VDMA use cases for the
    /// article's Mlfb and subsystem. In the last stage the first one whose parameters match the
    /// legacy values is chosen, otherwise the first listed, otherwise null.
    /// </summary>
    private static UseCase? GetUseCase(VdmaCollection vdmaCollection, IArticle article, Root root, SafetyValues safetyValues)
    {
        var visitor = new FindUseCaseVisitor(article);
        root.Accept(visitor);

        if (visitor.UseCase != null)
        {
            return visitor.UseCase;
        }

        // Fallback
        var deviceUseCase = LoadUseCase(article.GetDevice());
        if (deviceUseCase != null)
        {
            return deviceUseCase;
        }

        // Fallback
        IEnumerable<UseCase> useCases = vdmaCollection.GetUseCases(article.Mlfb, safetyValues.Subsystem);
        var fallbackList = new List<UseCase>();
        foreach (var useCase in useCases)
        {
            if (HasMatchingValues(safetyValues, useCase))
            {
                // Try to guess the same-valued use case.
                return useCase;
            }

            // Keep the potentially useful results.
            fallbackList.Add(useCase);
        }

        // Otherwise, let the order decide which of the various (or none) use cases shall be the accurate one.
        return fallbackList.FirstOrDefault();
    }

    /// <summary>
    /// Checks only the parameter sets the use case actually has, so a use case with none of them
    /// matches any values. PL, PFHd and SIL CL must be exactly equal, and all other values may
    /// differ by at most 0.1. Example: TmT1 20 matches T1 20.05 but not T1 20.2.
    /// </summary>
    private static bool HasMatchingValues(SafetyValues safetyValues, UseCase useCase)
    {
        if (useCase.DeviceType1Parameters != null)
        {
            if (useCase.DeviceType1Parameters.PL != safetyValues.Pl)
                return false;
            if (useCase.DeviceType1Parameters.Pfhd != safetyValues.Pfhd)
                return false;
            if (useCase.DeviceType1Parameters.SilCl != safetyValues.GetSilCl())
                return false;
            if (Math.Abs(useCase.DeviceType1Parameters.TmT1 - safetyValues.T1) > 0.1)
                return false;
        }
        if (useCase.DeviceType2Parameters != null)
        {
            if (Math.Abs(useCase.DeviceType2Parameters.LambdaD - safetyValues.LambdaD) > 0.1)
                return false;
            if (Math.Abs(useCase.DeviceType2Parameters.Mtbf - safetyValues.Mtbf) > 0.1)
                return false;
            if (Math.Abs(useCase.DeviceType2Parameters.Mttf - safetyValues.Mttf) > 0.1)
                return false;
            if (Math.Abs(useCase.DeviceType2Parameters.Mttfd - safetyValues.Mttfd) > 0.1)
                return false;
            if (Math.Abs(useCase.DeviceType2Parameters.Rdf - safetyValues.RatioOfFailures) > 0.1)
                return false;
            if (Math.Abs(useCase.DeviceType2Parameters.TmT1 - safetyValues.T1) > 0.1)
                return false;
        }
        if (useCase.DeviceType3Parameters != null)
        {
            if (Math.Abs(useCase.DeviceType3Parameters.TmT1 - safetyValues.T1) > 0.1)
                return false;
            if (Math.Abs(useCase.DeviceType3Parameters.B10 - safetyValues.B10) > 0.1)
                return false;
            if (Math.Abs(useCase.DeviceType3Parameters.B10D - safetyValues.B10D) > 0.1)
                return false;
            if (Math.Abs(useCase.DeviceType3Parameters.Rdf - safetyValues.RatioOfFailures) > 0.1)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Reads the legacy per-device use case that RepairV2022_11_0_0 deletes once its migration is
    /// done.
    /// </summary>
    private static UseCase? LoadUseCase(IReadOnlyDevice device)
    {
        var rawUseCase = device.GetProperty("SafetyEvaluation.UseCase");

        return string.IsNullOrEmpty(rawUseCase) ? null : JsonConvert.DeserializeObject<UseCase>(rawUseCase);
    }

    /// <summary>
    /// Collects the plain groups of one subsystem, including the channel groups of a two-channel
    /// group that has that subsystem. Results build up across every Accept call on the same
    /// instance.
    /// </summary>
    private sealed class GetAllGroupsVisitor : ModelBaseVisitor
    {
        private readonly SubsystemType _subsystemType;

        public GetAllGroupsVisitor(SubsystemType subsystemType)
        {
            _subsystemType = subsystemType;
        }

        public List<Group> Groups { get; } = new();

        public override void Visit(Group group)
        {
            base.Visit(group);

            if (group.SubsystemType == _subsystemType)
            {
                Groups.Add(group);
            }
        }

        public override void Visit(TwoChannelGroup twoChannelGroup)
        {
            base.Visit(twoChannelGroup);

            // The channel groups are added because the two-channel group's subsystem matches;
            // their own subsystem is not checked.
            if (twoChannelGroup.SubsystemType == _subsystemType)
            {
                Groups.AddRange(twoChannelGroup.TopChannel.Groups.FilterNull());
                Groups.AddRange(twoChannelGroup.BottomChannel.Groups.FilterNull());
            }
        }
    }

    /// <summary>
    /// If several groups reference the article with a use case, the last one visited wins, because
    /// each match overwrites the earlier one.
    /// </summary>
    private sealed class FindUseCaseVisitor : ModelBaseVisitor
    {
        private readonly string _articleId;

        public UseCase? UseCase { get; private set; }

        public FindUseCaseVisitor(IArticle article)
        {
            _articleId = article.Id;
        }

        public override void Visit(Group group)
        {
            base.Visit(group);

            if (group.ArticleId == _articleId && group.UseCase != null)
            {
                UseCase = group.UseCase;
            }
        }
    }
}
