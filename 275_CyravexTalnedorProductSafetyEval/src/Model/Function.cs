/*
 * Keeps the groups of one safety function in three lists, for detection, evaluation and reaction,
 * and rates them. Each list has a Subsystem built on this function. The achieved performance level
 * or safety integrity level comes from the combined PFHd through a calculation kernel and is
 * capped by the weakest subsystem that has groups. Standard, group validity and two-channel naming
 * read the shared root, so SetContext must run before they are used. SetContext also passes the
 * root and service to every group. The removal methods prune groups whose articles were removed or
 * no longer fit, edit the lists in place and return what they took out.
 */
using System;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;
using Cyravex.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluatePerformanceLevel;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Configurator.EvaluateSafetyIntegrityLevel;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Visitors;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model
{
    public class Function : ModelBase
    {
        /// <summary>
        /// Each function builds its own kernel in the constructor, and the level getters use it to
        /// turn the combined PFHd into a level.
        /// </summary>
        readonly CalculationKernel _kernel;
        /// <summary>
        /// Assigned only by SetContext and handed on to every group this function creates or
        /// clones. Standard and GetTwoChannelName read it directly, so they throw until SetContext
        /// has run.
        /// </summary>
        Root _root;
        /// <summary>
        /// Not used by this class itself, only passed on to groups. A Group without a service
        /// returns null from GetSafetyValues, and GroupIsValid then treats it as invalid.
        /// </summary>
        ISafetyValuesService _service;

        public bool IsDetectionExpanded { get; set; } = true;

        public bool IsEvaluationExpanded { get; set; } = true;

        public bool IsReactionExpanded { get; set; } = true;

        /// <summary>
        /// The three lists are get-only, so callers and Json.NET add to these same instances
        /// instead of assigning new lists.
        /// </summary>
        public Function()
        {
            DetectionGroups = new List<GroupBase>();
            EvaluationGroups = new List<GroupBase>();
            ReactionGroups = new List<GroupBase>();

            // Each Subsystem gets a back-reference to this function, which is why the subsystems
            // are ignored for JSON and rebuilt here.
            Detection = new Subsystem(this, SubsystemType.Detection);
            Evaluation = new Subsystem(this, SubsystemType.Evaluation);
            Reaction = new Subsystem(this, SubsystemType.Reaction);

            _kernel = new CalculationKernel();
        }

        /// <summary>
        /// Builds a new list on every read, in detection, evaluation, reaction order, so changing
        /// the result does not change the function.
        /// </summary>
        [JsonIgnore] public IReadOnlyList<GroupBase> AllGroups => DetectionGroups.Concat(EvaluationGroups).Concat(ReactionGroups).ToList<GroupBase>();

        /// <summary>
        /// Beschreibung der Sicherheitsfunktion. Reine Information. Maybe null.
        /// </summary>
        public string Description { get; set; }

        [JsonIgnore]
        public Subsystem Detection { get; }
        
        /// <summary>
        /// Liste der in Detektion verwendeten Artikel.
        /// </summary>
        public List<GroupBase> DetectionGroups { get; }

        [JsonIgnore]
        public Subsystem Evaluation { get; }

        /// <summary>
        /// Liste der in Verarbeitung verwendeten Artikel.
        /// </summary>
        public List<GroupBase> EvaluationGroups { get; }

        /// <summary>
        /// Checks only the pair that belongs to the current standard; with Standard None both
        /// clauses are false. Relies on higher enum values meaning higher levels: achieved below
        /// required is a violation.
        /// </summary>
        [JsonIgnore]
        public bool HasViolations => Standard == SafetyStandard.Iso138491 && PerformanceLevel < RequiredPerformanceLevel ||
                                     Standard == SafetyStandard.Iec62061 && SafetyIntegrityLevel < RequiredSafetyIntegrityLevel;

        /// <summary>
        /// Builds a new result object on each read and returns null when the function is in no area
        /// or the area has no standard.
        /// </summary>
        [JsonIgnore] public CalculationResult CalculationResult => Standard switch      
        {
            SafetyStandard.Iso138491 => new PerformanceLevelResult( PerformanceLevel < RequiredPerformanceLevel, RequiredPerformanceLevel ),
            SafetyStandard.Iec62061  => new SafetyIntegrityLevelResult ( SafetyIntegrityLevel < RequiredSafetyIntegrityLevel, RequiredSafetyIntegrityLevel ),
            _ => null
        };

        /// <summary>
        /// Anzeigename der Sicherheitsfunktion. Not null.
        /// </summary>
        public string Name { get; set; }

        public string FunctionType { get; set; }

        [JsonIgnore]
        public PerformanceLevel PerformanceLevel
        {
            get
            {
                // ValueOr falls back to PerformanceLevel.None when the kernel returns no level for
                // the combined PFHd.
                var calculatedPerformanceLevel = _kernel.GetPerformanceLevel(Pfhd).ValueOr(PerformanceLevel.None);
                // Only subsystems with at least one group take part, so an empty subsystem does
                // not pull the minimum down.
                var subsystems = new List<Subsystem>();

                if (DetectionGroups.Any())
                {
                    subsystems.Add(Detection);
                }

                if (EvaluationGroups.Any())
                {
                    subsystems.Add(Evaluation);
                }

                if (ReactionGroups.Any())
                {
                    subsystems.Add(Reaction);
                }

                // The minimum is taken over the enum values as integers; with no groups at all,
                // DefaultIfEmpty makes it the enum value 0.
                var performanceLevel = (PerformanceLevel)subsystems.Select(s => (int)s.PerformanceLevel).DefaultIfEmpty(0).Min();
                // Returns the lower of the two. For example, kernel d with weakest subsystem c
                // gives c, and kernel b with weakest subsystem c gives b.
                return calculatedPerformanceLevel >= performanceLevel ? performanceLevel : calculatedPerformanceLevel;
            }
        }

        /// <summary>
        /// Letzte Konfiguration der Auswerte-Parameter für ISO 13849-1. Maybe null.
        /// </summary>
        public EvaluatePerformanceLevelModel PerformanceLevelEvaluationLevels { get; set; }

        [JsonIgnore]
        public Pfhd Pfhd
        {
            get
            {
                // All three subsystems are read whether or not their group lists are empty. Those
                // reporting Pfhd.None are then left out before Sum combines the rest.
                var detectionPfhd = Detection.Pfhd;
                var evaluationPfhd = Evaluation.Pfhd;
                var reactionPfhd = Reaction.Pfhd;
                return new[] { detectionPfhd, evaluationPfhd, reactionPfhd }.Where(p => p != Pfhd.None).Sum();
            }
        }

        [JsonIgnore]
        public Subsystem Reaction { get; }

        /// <summary>
        /// Liste der in Reaktion verwendeten Artikel.
        /// </summary>
        public List<GroupBase> ReactionGroups { get; }

        /// <summary>
        /// Erforderliches Performance Level (PLr). Only use under ISO 13849-1.
        /// </summary>
        [JsonProperty("PerformanceLevel")]
        public PerformanceLevel RequiredPerformanceLevel { get; set; }

        /// <summary>
        /// Erforderliches Sicherheitsintegritätslevel. Only use under IEC 62061.
        /// </summary>
        [JsonProperty("SafetyIntegrityLevel")]
        public SafetyIntegrityLevel RequiredSafetyIntegrityLevel { get; set; }

        [JsonIgnore]
        public SafetyIntegrityLevel SafetyIntegrityLevel
        {
            get
            {
                // Same rule as PerformanceLevel: the kernel level from the combined PFHd, or
                // SafetyIntegrityLevel.None when it returns none.
                var calculatedSafetyIntegrityLevel = _kernel.GetSafetyIntegrityLevel(Pfhd).ValueOr(SafetyIntegrityLevel.None);
                var subsystems = new List<Subsystem>();

                if (DetectionGroups.Any())
                {
                    subsystems.Add(Detection);
                }

                if (EvaluationGroups.Any())
                {
                    subsystems.Add(Evaluation);
                }

                if (ReactionGroups.Any())
                {
                    subsystems.Add(Reaction);
                }

                // Minimum over the subsystems that hold groups; it is the enum value 0 when there
                // are no groups.
                var safetyIntegrityLevel =
                    (SafetyIntegrityLevel)subsystems.Select(s => (int)s.SafetyIntegrityLevel).DefaultIfEmpty(0).Min();
                
                // Whichever is lower wins, so one weak subsystem caps the whole function even when
                // the total PFHd would allow more.
                return calculatedSafetyIntegrityLevel >= safetyIntegrityLevel
                    ? safetyIntegrityLevel
                    : calculatedSafetyIntegrityLevel;
            }
        }

        /// <summary>
        /// Letzte Konfiguration der Auswerte-Parameter für IEC 62061. Maybe null.
        /// </summary>
        public EvaluateSafetyIntegrityLevelModel SafetyIntegrityLevelEvaluationLevels { get; set; }

        [JsonIgnore]
        public virtual SafetyStandard Standard
        {
            get
            {
                // The standard is not stored on the function. It comes from the first area whose
                // Functions list contains this instance.
                var area = _root.Areas.FirstOrDefault(a => a.Functions.Contains(this));

                if (area == null)
                {
                    // A function outside every area has no standard. As a result HasViolations is
                    // false, and GroupIsValid rejects every group whose Norm is not None.
                    return SafetyStandard.None;
                }

                return area.Standard;
            }
        }

        public override void Accept(IModelBaseVisitor visitor)
        {
            // The visitor sees the function before its groups, which follow in AllGroups order,
            // and each group dispatches itself.
            visitor.Visit(this);
            foreach (var group in AllGroups)
            {
                group.Accept(visitor);
            }
        }

        /// <summary>
        /// Clones the function.
        /// Die Gruppenbasisklon-Methode wird für jeden Eintrag aufgerufen (view GroupBase.Clone()).
        /// Nach dem Clonen wird der Kontext der Gruppen gesetzt.
        /// </summary>
        /// <returns>A clone of the function.</returns>
        /// <example>
        /// function.Clone() returns a new function with the same properties as the original function
        /// </example>
        public Function Clone()
        {
            // Copies names, required levels and expansion flags, and takes a new Guid so the copy
            // never shares an Id with the original.
            var clone = new Function
            {
                Description = Description,
                Name = Name,
                FunctionType = FunctionType,
                RequiredPerformanceLevel = RequiredPerformanceLevel,
                RequiredSafetyIntegrityLevel = RequiredSafetyIntegrityLevel,
                IsExpanded = IsExpanded,
                IsDetectionExpanded = IsDetectionExpanded,
                IsEvaluationExpanded = IsEvaluationExpanded,
                IsReactionExpanded = IsReactionExpanded,
                Id = Guid.NewGuid()
            };
            // Context is set while the lists are still empty, so the SetContext loop finds no
            // groups. Each cloned group gets the context from its own Clone instead.
            clone.SetContext(_root, _service);

            clone.DetectionGroups.AddRange(DetectionGroups.Select(d => d.Clone()));
            clone.EvaluationGroups.AddRange(EvaluationGroups.Select(e => e.Clone()));
            clone.ReactionGroups.AddRange(ReactionGroups.Select(r => r.Clone()));

            return clone;
        }

        [Obsolete("use overload with IPersistence instead")]
        public Group CreateGroup(SubsystemType subsystemType, IReadOnlyArticle article, string name)
        {
            // Delegates with a newly created Persistence for callers that have none.
            return CreateGroup(subsystemType, article, name, new Persistence());
        }

        /// <summary>
        /// Creates a new group for the given article, subsystem type and name.
        /// </summary>
        /// <param name="subsystemType">The subsystem type.</param>
        /// <param name="article">The article.</param>
        /// <param name="name">The name.</param>
        /// <param name="persistence">The persistence.</param>
        public Group CreateGroup(SubsystemType subsystemType, IReadOnlyArticle article, string name, IPersistence persistence)
        {
            // A fresh Guid, the article's Mlfb and Id, and an equipment identifier derived from
            // this function and subsystem type. Description comes from the first safety values
            // record loaded for the article, or null when there is none.
            var group = new Group
            {
                Mlfb = article.Mlfb,
                SubsystemType = subsystemType,
                Name = name,
                Id = Guid.NewGuid(),
                EquipmentIdentifier = EquipmentIdentifierProvider.GetEquipmentIdentifier(this, subsystemType),
                ArticleId = article.Id,
                Description = persistence.LoadSafetyValues(article).FirstOrDefault()?.Description
            };

            // Without a use case, HierarchyValues is left unset; with one, it is always assigned,
            // even if empty.
            var useCase = persistence.LoadUseCase(article);
            if (useCase != null)
            {
                var hierarchyValues = new Dictionary<string, string>();
                // Only the first constraint per hierarchy name is used. A key is added only when
                // one is found, so the dictionary may hold zero, one or two entries.
                var hierarchy2 = useCase.Constraints.FirstOrDefault(c => c.Hierarchy == "Hierarchy2")
                    ?.Key;
                if (hierarchy2 != null)
                {
                    hierarchyValues.Add("Hierarchy2", hierarchy2);
                }

                var hierarchy3 = useCase.Constraints.FirstOrDefault(c => c.Hierarchy == "Hierarchy3")
                    ?.Key;
                if (hierarchy3 != null)
                {
                    hierarchyValues.Add("Hierarchy3", hierarchy3);
                }

                group.HierarchyValues = hierarchyValues;
            }

            // Context goes on after the properties are set. The new group has no UseCase, so
            // Group.SetContext asks the service for one.
            group.SetContext(_root, _service);
            return group;
        }

        /// <summary>
        /// Creates a new two channel group.
        /// </summary>
        /// <param name="subsystemType">Type of the subsystem.</param>
        public TwoChannelGroup CreateTwoChannelGroup(SubsystemType subsystemType)
        {
            // The name must be unique across every function in every area of the root, not just
            // this function.
            var name = GetTwoChannelName();

            var group = new TwoChannelGroup
            {
                SubsystemType = subsystemType,
                Name = name,
                Id = Guid.NewGuid()
            };
            group.SetContext(_root, _service);
            // The cast picks the Group overload of AddToGroups for the null argument. Null channel
            // entries are skipped later by the removal filters.
            group.TopChannel.AddToGroups((Group)null);
            group.BottomChannel.AddToGroups((Group)null);

            return group;
        }

        string GetTwoChannelName()
        {
            const string defaultName = "SafetyEvaluation.EditTwoChannel.DefaultNameTwoChannel";
            // The resource key is resolved to display text; a null text is handled as an empty
            // string below.
            var name = new ProgramText(defaultName).Text;

            var groupTwoChannelNames = new List<string>();

            // Collects the names of two-channel groups in all areas, including those of this
            // function when it belongs to an area.
            foreach (var functions in _root.Areas.Select(x => x.Functions))
            {
                var groups = functions.Select(f => f.AllGroups).ToList();
                groupTwoChannelNames.AddRange(groups
                    .SelectMany(g => g)
                    .OfType<TwoChannelGroup>().Select(b => b.Name));
            }

            // The base name is returned when it is unused; otherwise the lowest free number is
            // appended. For example, with "X" and "X 1" taken the result is "X 2"; with "X" and "X
            // 2" taken it is "X 1".
            if (!groupTwoChannelNames.Contains(name ?? ""))
            {
                return name ?? "";
            }

            var i = 1;
            while (groupTwoChannelNames.Contains($"{name} {i}"))
            {
                i++;
            }

            return $"{name} {i}";
        }

        /// <summary>
        /// Removes the groups with non-allowed articles.
        /// Für eine Zweikanalgruppe wird für das obere und untere Kanal der eigene Methodenaufruf "SetChannelItemToNullIfNotAllowedArticle" ausgeführt.
        /// </summary>
        /// <param name="subsystemType">Type of the subsystem.</param>
        /// <param name="groups">The groups.</param>
        /// <param name="articlesWithChangedSafetyValues"></param>
        /// <param name="removedArticles"></param>
        IEnumerable<GroupBase> RemoveGroupsByAllowedId(SubsystemType subsystemType, List<GroupBase> groups, IReadOnlyCollection<IReadOnlyArticle> articlesWithChangedSafetyValues, IReadOnlyCollection<IReadOnlyArticle> removedArticles)
        {
            // Works in three steps: groups whose article was removed, then groups whose article
            // changed and no longer fits, then matching entries inside the remaining two-channel
            // groups. Two-channel groups themselves are never removed here, only their channel
            // entries.
            var groupsToRemove = new List<GroupBase>();

            var withRemovedArticles = GetGroupsWithRemovedArticles(groups, removedArticles);
            // Removing these first means the changed-article check runs only on what is left, so
            // no group is listed twice.
            groups.RemoveAll(withRemovedArticles.Contains);

            var withChangedArticles = GetGroupsWithChangedArticles(subsystemType, groups, articlesWithChangedSafetyValues);
            groups.RemoveAll(withChangedArticles.Contains);

            var twoChannelGroupsToRemove = new List<Group>();
            var twoChannelGroupsToRemove2 = new List<Group>();

            // Each channel's matches are collected first and then removed via RemoveFromGroups
            // with true, and all of them are added to the result.
            foreach (var item in groups.OfType<TwoChannelGroup>())
            {
                var topChannelGroupsToRemove = GetGroupsToRemoveFromTwoChannel(subsystemType, articlesWithChangedSafetyValues,
                    removedArticles, item.TopChannel);
                SetChannelItemToNullIfNotAllowedArticle(item.TopChannel, topChannelGroupsToRemove);
                twoChannelGroupsToRemove.AddRange(topChannelGroupsToRemove);

                var bottomChannelGroupsToRemove = GetGroupsToRemoveFromTwoChannel(subsystemType, articlesWithChangedSafetyValues,
                    removedArticles, item.BottomChannel);
                SetChannelItemToNullIfNotAllowedArticle(item.BottomChannel, bottomChannelGroupsToRemove);
                twoChannelGroupsToRemove2.AddRange(bottomChannelGroupsToRemove);
            }

            // The result lists removed-article groups first, then changed-article groups, then
            // top-channel and bottom-channel entries.
            groupsToRemove.AddRange(withRemovedArticles);
            groupsToRemove.AddRange(withChangedArticles);
            groupsToRemove.AddRange(twoChannelGroupsToRemove);
            groupsToRemove.AddRange(twoChannelGroupsToRemove2);

            return groupsToRemove;
        }

        List<GroupBase> GetGroupsWithChangedArticles(SubsystemType subsystemType, List<GroupBase> groups,
            IReadOnlyCollection<IReadOnlyArticle> articlesWithChangedSafetyValues)
        {
            // A group with a changed article is removed only if it is also no longer valid; groups
            // that still fit stay even when their article changed.
            return groups.Where(g => g is Group group && articlesWithChangedSafetyValues.Any(a => a.Id == group.ArticleId && !GroupIsValid(group,subsystemType))).ToList();
        }

        static List<GroupBase> GetGroupsWithRemovedArticles(List<GroupBase> groups, IReadOnlyCollection<IReadOnlyArticle> removedArticles)
        {
            return groups.Where(g => g is Group group && removedArticles.Any(a => a.Id == group.ArticleId)).ToList();
        }

        List<Group> GetGroupsToRemoveFromTwoChannel(SubsystemType subsystemType,
            IReadOnlyCollection<IReadOnlyArticle> articlesWithChangedSafetyValues, IReadOnlyCollection<IReadOnlyArticle> removedArticles, Channel channel)
        {
            // Null entries, such as the placeholders from CreateTwoChannelGroup, are skipped. An
            // entry is taken when its article was removed, or when it changed and no longer fits.
            return channel.Groups.Where(g =>g != null && 
                                           (removedArticles.Any(a => a.Id == g.ArticleId) ||
                                           (articlesWithChangedSafetyValues.Any(a => a.Id == g.ArticleId && !GroupIsValid(g, subsystemType))))).ToList();
        }

        /// <summary>
        /// Removes the groups that are not valid for the given subsystem type.
        /// Für eine Zweikanalgruppe wird für das obere und untere Kanal der eigene Methodenaufruf "SetChannelItemToNullIfNotAllowedArticle" ausgeführt.
        /// </summary>
        /// <param name="subsystemType">Type of the subsystem.</param>
        /// <param name="groups">The groups.</param>
        IEnumerable<Group> RemoveInvalidGroups(SubsystemType subsystemType, List<GroupBase> groups)
        {
            // Only plain groups are checked at the top level; two-channel groups stay and are
            // pruned through their channels below.
            var result = groups.OfType<Group>().Where(g => !GroupIsValid(g, subsystemType)).ToList();
            groups.Remove(result);

            var response = result.ToList();
            // AddRange enumerates the lazy iterator, so the channel entries are removed right here
            // and only the ones actually removed are returned.
            foreach (var group in groups.OfType<TwoChannelGroup>())
            {
                response.AddRange(SetChannelItemToNullIfNotAllowedArticle(subsystemType, group.TopChannel));
                response.AddRange(SetChannelItemToNullIfNotAllowedArticle(subsystemType, group.BottomChannel));
            }

            return response;
        }

        bool GroupIsValid(Group group, SubsystemType subsystemType)
        {
            // The explicit cast throws if the service returns some other ISafetyValuesBase
            // implementation, and it passes null through.
            var safetyValues = (SafetyValues)group.GetSafetyValues();

            if (safetyValues == null)
            {
                return false;
            }

            if (safetyValues.Subsystem != subsystemType)
            {
                return false;
            }

            // The comparison is against the function's current Standard, so moving the function to
            // another area can make existing groups invalid.
            if (safetyValues.Norm != Standard)
            {
                return false;
            }

            return true;
        }

        public bool HasRequiredLevel(IReadOnlyArticle article, SafetyStandard standard, Group group, IPersistence persistence)
        {
            // Which level gets compared depends on the standard argument, not on the function's
            // own Standard. Any value other than IEC 62061, including None, compares PL. It
            // returns false when no safety values are found.
            var safetyValues = persistence.LoadSafetyValues(article, group);
            if (safetyValues != null)
            {
                return standard switch
                {
                    SafetyStandard.Iec62061 => safetyValues.Sil >= RequiredSafetyIntegrityLevel,
                    _ => safetyValues.Pl >= RequiredPerformanceLevel
                };
            }

            return false;
        }

        void SetChannelItemToNullIfNotAllowedArticle(Channel channel,
            List<Group> twoChannelGroupsToRemove)
        {
            // Removes each given entry from the channel through RemoveFromGroups with true; the
            // caller adds these entries to its result.
            foreach (var twoChannelGroupToRemove in twoChannelGroupsToRemove)
            {
                channel.RemoveFromGroups(twoChannelGroupToRemove, true);
            }
        }

        IEnumerable<Group> SetChannelItemToNullIfNotAllowedArticle(SubsystemType subsystemType, Channel channel)
        {
            // Matches are collected with ToList before any removal, so the channel's collection is
            // not changed while it is being enumerated.
            var matches = channel.Groups.Where(g => g != null && !GroupIsValid(g, subsystemType)).ToList();

            foreach (var match in matches)
            {
                // An iterator: nothing is removed until the caller enumerates, and only entries
                // whose removal succeeds are returned.
                if (channel.RemoveFromGroups(match, true))
                {
                    yield return match;
                }
            }
        }

        /// <summary>
        /// alle groups eliminieren, deren artikel nicht mehr im ValueCube zu finden ist! 
        /// </summary>
        public IEnumerable<GroupBase> RemoveNonAllowed(List<IReadOnlyArticle> articlesWithChangedSafetyValues, List<IReadOnlyArticle> removedArticles)
        {
            var removed = new List<GroupBase>();

            // The subsystems are handled in order, and each call removes groups from the
            // function's own list.
            removed.AddRange(RemoveGroupsByAllowedId(SubsystemType.Detection, DetectionGroups, articlesWithChangedSafetyValues, removedArticles));
            removed.AddRange(RemoveGroupsByAllowedId(SubsystemType.Evaluation, EvaluationGroups, articlesWithChangedSafetyValues, removedArticles));
            removed.AddRange(RemoveGroupsByAllowedId(SubsystemType.Reaction, ReactionGroups, articlesWithChangedSafetyValues, removedArticles));

            return removed;
        }

        /// <summary>
        /// alle groups eliminieren, deren artikel sich nicht für den vorgesehen subsystem typ eignet! 
        /// </summary>
        /// <returns>Liste der von der Funktion entfernten Gruppen</returns>
        public IEnumerable<Group> RemoveInvalid()
        {
            // Each call returns a list that is already built, so all removals happen here even
            // though the concatenation is lazy.
            var removedItemsOfDetection = RemoveInvalidGroups(SubsystemType.Detection, DetectionGroups);
            var removedItemsOfEvaluation = RemoveInvalidGroups(SubsystemType.Evaluation, EvaluationGroups);
            var removed = RemoveInvalidGroups(SubsystemType.Reaction, ReactionGroups);

            return removedItemsOfDetection.Concat(removedItemsOfEvaluation).Concat(removed);
        }

        public void SetContext(Root root, ISafetyValuesService service)
        {
            _service = service;
            _root = root;

            // Every group gets the same root and service. For a Group this may also load a missing
            // or empty built-in use case from the service.
            foreach (var group in this.AllGroups)
            {
                group.SetContext(root, service);
            }
        }
    }
}
