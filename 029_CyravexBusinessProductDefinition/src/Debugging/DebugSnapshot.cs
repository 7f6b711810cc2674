/*
 * Captures one edit's debugging history: the edited element, the local creation time, the
 * processor loops in the order they were appended, and an optional copy of the template group
 * mapping. CurrentLoop reads the newest loop, and Dump logs the loops oldest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Logging;

namespace Cyravex.Business.ProductDefinition.Debugging
{
    public class DebugSnapshot
    {
        private readonly DateTime _creationTimeStamp;


        public DebugSnapshot(InputElement editedElement)
        {
            ArgumentNullException.ThrowIfNull(editedElement, nameof(editedElement));

            EditedElement = editedElement;
            _creationTimeStamp = DateTime.Now;
            Loops = new List<DebugProcessorLoop>();
        }


        public DateTime CreationTimeStamp => _creationTimeStamp;
        /// <summary>
        /// Enumerable.Last throws InvalidOperationException while no loop has been added.
        /// </summary>
        public DebugProcessorLoop CurrentLoop => Loops.Last();
        public InputElement EditedElement { get; private set; }
        public List<DebugProcessorLoop> Loops { get; private set; }
        public Dictionary<InputElement, List<InputElement>> TemplateGroupMappingList { get; private set; }
        /// <summary>
        /// Falls back to Type when Name is null. Names longer than 15 characters are cut to their
        /// first 15 plus an ellipsis, so a 20-character name shows as 16 characters.
        /// </summary>
        public string ShortName => EditedElement.Name == null ? EditedElement.Type : (EditedElement.Name.Length > 15 ? EditedElement.Name[..15] + "…" : EditedElement.Name);

        public void AddDebugProcessorLoop(DebugProcessorLoop loop)
        {
            Loops.Add(loop);
        }

        /// <summary>
        /// Replaces any earlier copy with a new dictionary holding a new list per key, so later
        /// adds or removes in the processor's lists do not show up here. TemplateGroupMappingList
        /// stays null until this is called.
        /// </summary>
        public void TemplateGroupMappingDeepCopy(Dictionary<InputElement, List<InputElement>> processorTemplateGroupsMappingList)
        {
            TemplateGroupMappingList = new Dictionary<InputElement, List<InputElement>>();

            foreach (var templateGroupMapping in processorTemplateGroupsMappingList)
            {
                TemplateGroupMappingList[templateGroupMapping.Key] = new List<InputElement>(templateGroupMapping.Value);
            }
        }

        public void Dump()
        {
            GLog.Info(this, $"Dumping Snapshot: <{ShortName}> ({CreationTimeStamp})");

            foreach (var loop in Loops)
            {
                loop.Dump();
            }

            GLog.Info(this, string.Empty);
        }
    }
}
