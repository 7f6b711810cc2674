/*
 * Manages the location and unit equipment-tag lists of the current solution and hands tag-string
 * generation to EquipmentIdentifierTagCreator. Each list is stored as JSON in a solution property
 * and reloaded on every read, so nothing is cached here. Changes go through a
 * SaveEquipmentIdentifierTagCommand, which SaveChanges runs only when the new list differs from
 * the stored one. ReplaceList validates the whole list before saving, while AddTag only rejects an
 * identifier that already exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Helper;
using Cyravex.Business.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Services
{
    public class EquipmentIdentifierService : IEquipmentIdentifierService
    {
        // This regex removes leading blank spaces, '+', '=' and '-' as well as any '=', '+' and blank space within the EquipmentIdentifier.
        // e.g. an identifier with a trailing '=' or '+' could caused faults in the Frame RIO
        // blank spaces and '-' can cause issues with time stamps when acting as restricted leading characters
        private static readonly Regex RestrictedEquipmentIdentifiersRegex = new Regex(@"^[\s+=-]+|[=+\s]");

        private readonly ISolutionGraph _solutionGraph;
        private readonly EquipmentIdentifierTagCreator _tagCreator;

        public EquipmentIdentifierService(ISolutionGraph solutionGraph, IProductService productService)
        {
            _solutionGraph = solutionGraph;
            _tagCreator = new EquipmentIdentifierTagCreator(productService, solutionGraph);
        }

        /// <summary>
        /// Tags are compared position by position, so the same tags in another order count as
        /// different and a pure reordering is still saved. Example: [A, B] against [B, A] gives
        /// false.
        /// </summary>
        private static bool AreEqual(IReadOnlyCollection<EquipmentTag> listA, IReadOnlyCollection<EquipmentTag> listB)
        {
            if (listA.Count != listB.Count)
            {
                // lists have different counts => not equal
                return false;
            }

            return listA.Zip(listB, AreEqual).All(x => x);
        }

        private static bool AreEqual(EquipmentTag tagA, EquipmentTag tagB)
        {
            return tagA.Guid == tagB.Guid && tagA.Description == tagB.Description && tagA.Identifier == tagB.Identifier;
        }

        private List<EquipmentTag> GetList(EquipmentTypeEnum type)
        {
            return LoadFromSolution(type);
        }

        /// <summary>
        /// Keys are grouped with default equality, so identifiers that differ only in case are not
        /// duplicates, and null keys fall into one group together.
        /// </summary>
        private static bool HasDuplicates<T>(IEnumerable<T> items, Func<T, object> keySelector)
        {
            return items.GroupBy(keySelector).Any(x => x.Count() > 1);
        }

        private bool IsAddingTagValid(EquipmentTag tag, EquipmentTypeEnum equipmentTypeType)
        {
            if (tag == null)
            {
                return false;
            }

            // A blank Guid is filled in on the caller's own tag object, so the tag keeps the new
            // Guid even if it is then rejected as a duplicate.
            if (string.IsNullOrWhiteSpace(tag.Guid))
            {
                tag.Guid = Guid.NewGuid().ToString();
            }

            // Cannot add the same tag twice.
            if (GetList(equipmentTypeType).Any(x => x.Identifier.Equals(tag.Identifier)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike IsListValid, this also rejects blank Guids or identifiers, but it checks only
        /// identifiers for duplicates, not Guids.
        /// </summary>
        private static bool IsValidList(IEnumerable<EquipmentTag> list)
        {
            var listToCheck = list.ToList();

            foreach (var tag in listToCheck)
            {
                if (string.IsNullOrWhiteSpace(tag.Guid))
                {
                    return false;
                }

                if (string.IsNullOrWhiteSpace(tag.Identifier))
                {
                    return false;
                }
            }

            return !HasDuplicates(listToCheck, s => s.Identifier);
        }

        private List<EquipmentTag> LoadFromSolution(EquipmentTypeEnum type)
        {
            // No solution, an absent or null property, or stored JSON null each yield a new empty
            // list rather than null, so callers get a list they can modify.
            var solution = _solutionGraph.GetSolution();

            if (solution == null)
            {
                return new List<EquipmentTag>();
            }

            string serialized;

            switch (type)
            {
                case EquipmentTypeEnum.Location:
                    if (!solution.ContainsKey("EquipmentIdentifierLocations"))
                    {
                        return new List<EquipmentTag>();
                    }
                    // The stored property value is turned back into text with ToString and then
                    // parsed as a JSON array of EquipmentTag.
                    serialized = solution.GetProperty("EquipmentIdentifierLocations")?.ToString();
                    break;
                case EquipmentTypeEnum.Unit:
                    if (!solution.ContainsKey("EquipmentIdentifierUnits"))
                    {
                        return new List<EquipmentTag>();
                    }
                    serialized = solution.GetProperty("EquipmentIdentifierUnits")?.ToString();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

            if (serialized == null)
            {
                return new List<EquipmentTag>();
            }

            return JsonSerializer.Deserialize<List<EquipmentTag>>(serialized) ?? new List<EquipmentTag>();
        }

        private void SaveChanges(IEnumerable<EquipmentTag> list, EquipmentTypeEnum type)
        {
            var listToSave = list.ToList();
            var currentList = LoadFromSolution(type);

            // Comparing with the freshly loaded list avoids running a save command when nothing
            // changed, for example when a tag is replaced by an identical copy.
            if (AreEqual(listToSave, currentList))
            {
                return;
            }

            BaseCommand command = new SaveEquipmentIdentifierTagCommand { TagList = listToSave, EquipmentType = type};
            // The command receives the tag list and type through its properties, so it is executed
            // with a null parameter.
            command.Execute(null);
        }

        /// <summary>
        /// Returns false without saving anything when validation fails; true means the list passed
        /// validation, even if it matched the stored one and no command ran.
        /// </summary>
        public bool ReplaceList(IEnumerable<EquipmentTag> list, EquipmentTypeEnum type)
        {
            var tagList = list.ToList();
            if (!IsValidList(tagList))
            {
                return false;
            }

            SaveChanges(tagList, type);
            return true;
        }

        public string Sanitize(string tag)
        {
            return RestrictedEquipmentIdentifiersRegex.Replace(tag, "");
        }

        public IEnumerable<EquipmentTag> LocationTags()
        {
            return LoadFromSolution(EquipmentTypeEnum.Location);
        }

        public IEnumerable<EquipmentTag> UnitTags()
        {
            return LoadFromSolution(EquipmentTypeEnum.Unit);
        }

        public string GetEquipmentLocation(Device device)
        {
            return _tagCreator.GetEquipmentLocation(device);
        }

        public string GetEquipmentUnit(Device device)
        {
            return _tagCreator.GetEquipmentUnit(device);
        }

        public string GetEquipmentLabel(IBusinessObject device)
        {
            return _tagCreator.GetEquipmentLabel(device);
        }

        public void AddTag(EquipmentTag tag, int position, EquipmentTypeEnum type)
        {
            // A null tag or one whose identifier already exists in the target list is dropped
            // silently, with no return value to signal it.
            if (!IsAddingTagValid(tag, type))
            {
                return;
            }

            switch (type)
            {
                case EquipmentTypeEnum.Location:
                    var locationTags = LocationTags().ToList();
                    // Insert throws ArgumentOutOfRangeException when position is negative or
                    // greater than the list's count; a position equal to the count appends.
                    locationTags.Insert(position, tag);
                    SaveChanges(locationTags, type);
                    break;
                case EquipmentTypeEnum.Unit:
                    var unitTags = UnitTags().ToList();
                    unitTags.Insert(position, tag);
                    SaveChanges(unitTags, type);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        public bool ChangeTag(EquipmentTag oldTag, EquipmentTag newTag, EquipmentTypeEnum type)
        {
            var tags = GetList(type);
            // The old tag is found by Guid, not identifier, so its identifier may have changed;
            // newTag takes that slot as given.
            var position = tags.FindIndex(i => i.Guid == oldTag.Guid);
            if (position == -1)
            {
                return false;
            }

            tags[position] = newTag;
            SaveChanges(tags, type);
            return true;
        }

        public string GetTagFor(Device device)
        {
            return _tagCreator.GetTagFor(device);
        }

        public string GetTagForRack(Rack rack)
        {
            return _tagCreator.GetTagForRack(rack);
        }

        public string GetTagFor(Article article)
        {
            return _tagCreator.GetTagFor(article);
        }

        public string GetSubLabelTagFor(Module module)
        {
            return _tagCreator.GetSubLabelTagFor(module);
        }

        /// <summary>
        /// Only duplicate identifiers or Guids make a list invalid here, and blank values pass.
        /// Example: two tags with Guid "g1" fail even with different identifiers.
        /// </summary>
        public bool IsListValid(IEnumerable<EquipmentTag> tags)
        {
            var tagList = tags.ToList();

            // Don't allow duplicates
            var noTagDupes = !HasDuplicates(tagList, s => s.Identifier);
            var noGuidDupes = !HasDuplicates(tagList, s => s.Guid);

            return noTagDupes && noGuidDupes;
        }

        public string GetCompleteTag(Identifiable identifiable)
        {
            var equipmentIdentifier = EquipmentIdentifierHelper.EquipmentIdentifierFor(identifiable, _solutionGraph);

            // A partial identifier yields null instead of a partly built string.
            if (!equipmentIdentifier.IsCompleteIdentifier())
            {
                return null;
            }

            return equipmentIdentifier.CombinedIdentifier();
        }
    }
}
