/*
 * Base for rules that turn the stored 24 V validation result of DC link groups into a status. When
 * fires on changes to the DcLink24VValidationResult property. Then reads that JSON for each
 * changed business object, lets the subclass Predicate decide, and reports either the subclass's
 * result type or Ok.
 */
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Newtonsoft.Json;
using Shared.Base.GuidPool;
using Shared.Common.PlugIn;
using Shared.DCLink.ApplicationServices.DcLink24V.VS_ValidateDcLink24VGroups;

namespace Desktop.DCLink.Infrastructure.Rules.DcLink24V
{
    public abstract class ValidateDcLink24VGroupsBase : IStorageTriggeredRule
    {
        public abstract Guid RuleId { get; }

        public abstract string Name { get; }

        protected abstract string Title { get; }

        protected abstract string Message { get; }

        protected abstract CalculationResultType ResultType { get; }

        public Guid[] DeviceorGroupTypeGuid
        {
            get { return new[] { Guids4Plugin.DcLinkGroupTypeId }; }
        }

        public ExtensibleGroupType ExtGroupType
        {
            get { return null; }
        }

        public IReadOnlyList<string> RelevantStoragePropertyNames
        {
            get { return ["DcLink24VValidationResult"]; }
        }

        public virtual bool When(IEnumerable<PersistentStorageChange> changeSet)
        {
            if (changeSet == null)
            {
                return false;
            }

            // Only the single property listed above is watched, and the business object type
            // filter is left as null.
            return changeSet.DoChangesContainRelevantChanges(null, [RelevantStoragePropertyNames[0]]);
        }

        protected abstract bool Predicate(ValidateDcLink24VGroupsResult suitabilities);

        public void Then(IStatusCalculationService statusCalculationService, IPersistentStorage storage, IReadOnlyGraph graph, IEnumerable<PersistentStorageChange> changeSet)
        {
            var relevantBusinessObjectIds = changeSet.GetRelevantBusinessObjectIds([RelevantStoragePropertyNames[0]]);

            foreach (var boId in relevantBusinessObjectIds)
            {
                // Ok is the fallback, so a missing value, a null deserialisation or a false
                // Predicate all clear any earlier status.
                CalculationResultType calculationResultType = CalculationResultType.Ok;

                if (storage.TryGetValue(boId, RelevantStoragePropertyNames[0], out string jsonStr))
                {
                    var result = JsonConvert.DeserializeObject<ValidateDcLink24VGroupsResult>(jsonStr);
                    // The null check keeps Predicate from receiving a null result when the stored
                    // JSON is the literal null.
                    if (result != null && Predicate(result))
                    {
                        calculationResultType = ResultType;
                    }
                }

                // A result is written for every relevant id, even when it is Ok.
                statusCalculationService.UpdateResult(boId, RuleId, new TstCalculationResult(Title, Message, calculationResultType));
            }
        }
    }
}
