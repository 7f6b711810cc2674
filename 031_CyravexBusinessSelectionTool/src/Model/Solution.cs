using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace Cyravex.Business.SelectionTool.Model
{
    /// <summary>
    /// Root node of a solution graph; holds the projects, the project title, the contacts and the
    /// revision history (kept as JSON text in the property bag, so it travels with the graph).
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Id={Id}, Name={Name}, Type={Type}")]
    public class Solution : Project
    {
        private const string RevisionHistory = "RevisionHistory";

        public Solution(string name) : base(name, IdentifiableTypes.Solution)
        {
        }

        protected Solution(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public string ProjectTitle
        {
            get { return this[nameof(ProjectTitle)] as string; }
            set { this[nameof(ProjectTitle)] = value; }
        }

        public string CustomerContact
        {
            get { return this[nameof(CustomerContact)] as string; }
            set { this[nameof(CustomerContact)] = value; }
        }

        public string EditorContact
        {
            get { return this[nameof(EditorContact)] as string; }
            set { this[nameof(EditorContact)] = value; }
        }

        /// <summary>
        /// The revisions in the order they were added.
        /// </summary>
        public IEnumerable<ProjectRevision> GetRevisionHistory()
        {
            var json = this[RevisionHistory] as string;
            return string.IsNullOrEmpty(json)
                ? new List<ProjectRevision>()
                : JsonConvert.DeserializeObject<List<ProjectRevision>>(json);
        }

        /// <summary>
        /// Appends the revision; one without an Id gets a new one.
        /// </summary>
        public void AddRevisionDetails(ProjectRevision revision)
        {
            if (revision == null)
            {
                throw new ArgumentNullException(nameof(revision));
            }

            if (string.IsNullOrEmpty(revision.Id))
            {
                revision.Id = Guid.NewGuid().ToString();
            }

            var history = GetRevisionHistory().ToList();
            history.Add(revision);
            SetRevisionHistory(history);
        }

        /// <summary>
        /// Replaces the stored revision of the same Id.
        /// </summary>
        public void UpdateRevisionDetails(ProjectRevision revision)
        {
            if (revision == null)
            {
                throw new ArgumentNullException(nameof(revision));
            }

            var history = GetRevisionHistory().ToList();
            var index = history.FindIndex(r => r.Id == revision.Id);
            if (index >= 0)
            {
                history[index] = revision;
                SetRevisionHistory(history);
            }
        }

        public void RemoveRevisionDetails(IEnumerable<string> revisionIds)
        {
            var ids = new HashSet<string>(revisionIds);
            SetRevisionHistory(GetRevisionHistory().Where(r => !ids.Contains(r.Id)).ToList());
        }

        private void SetRevisionHistory(List<ProjectRevision> history)
        {
            this[RevisionHistory] = JsonConvert.SerializeObject(history);
        }

        public override object Clone()
        {
            var clone = new Solution(Name);
            CopyPropertiesTo(clone);
            return clone;
        }
    }
}
