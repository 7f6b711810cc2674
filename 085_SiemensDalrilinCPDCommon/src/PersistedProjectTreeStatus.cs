// A project-tree status that is stored with its element (migration notes, load-group warnings), so it survives save and load.
using System;
using Cyravex.Plugin;

namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// The stored values behind the read-only members of <see cref="CalculationResult"/>.
    /// </summary>
    public abstract class PersistedCalculationResult : CalculationResult
    {
        protected string m_NameTextId;
        protected string m_DescriptionTextId;
        protected string m_SuggestionTextId;
        protected CalculationResultType m_ResultType;
        protected bool m_CanBeHidden;

        public override string NameTextId => m_NameTextId;

        public override string DescriptionTextId => m_DescriptionTextId;

        public override string SuggestionTextId => m_SuggestionTextId;

        public override CalculationResultType ResultType => m_ResultType;

        public override bool CanBeHidden => m_CanBeHidden;
    }

    /// <summary>
    /// A status message with its text ids, kept in the element's <see cref="Constants.MigrationObjectStatuses"/>
    /// property as JSON and shown again when the project is opened.
    /// </summary>
    public class PersistedProjectTreeStatus : PersistedCalculationResult
    {
        public PersistedProjectTreeStatus()
        {
        }

        public PersistedProjectTreeStatus(Guid guid)
        {
            Guid = guid;
        }

        public Guid Guid { get; set; }

        public new string NameTextId { get => m_NameTextId; set => m_NameTextId = value; }

        public new string DescriptionTextId { get => m_DescriptionTextId; set => m_DescriptionTextId = value; }

        public new string SuggestionTextId { get => m_SuggestionTextId; set => m_SuggestionTextId = value; }

        public new CalculationResultType ResultType { get => m_ResultType; set => m_ResultType = value; }

        public new bool CanBeHidden { get => m_CanBeHidden; set => m_CanBeHidden = value; }

        /// <summary>
        /// The id of the element that a click on the message navigates to.
        /// </summary>
        public string RequestedNavigationTarget { get; set; }
    }
}
