/*
 * Orders fuse table rows for display in one of two modes. Relevance order comes from
 * IecFusesTableElementSortingComparer, and Mlfb order uses ordinal case-insensitive comparison.
 * Turning one mode flag on turns the other off. Turning one off does not turn the other on, and
 * with both off Compare uses Mlfb order. Each real flag change calls the refresh action given by
 * the owner, so the list is sorted again.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels
{
    public class FuseDisplaySorter : PropertyChangedBase, IComparer<IecFusesTableElement>
    {
        private bool m_SortByArticleNumber;
        private readonly Action m_RefreshAction;
        private readonly IComparer<IecFusesTableElement> m_SuggestionSortingComparer = new IecFusesTableElementSortingComparer();
        private readonly IComparer<string> m_MlfbComparer = StringComparer.OrdinalIgnoreCase;
        private bool m_SortByRelevance = true;

        public bool SortByRelevance
        {
            get
            {
                return m_SortByRelevance;
            }
            set
            {
                if (SetAndNotify(ref m_SortByRelevance, value))
                {
                    // The nested setter changes the other flag to false and refreshes once. This
                    // setter then refreshes again, so such a switch refreshes twice. The recursion
                    // stops because the nested value is false.
                    if (value && SortByArticleNumber)
                    {
                        SortByArticleNumber = false;
                    }

                    m_RefreshAction.Invoke();
                }
            }
        }

        public bool SortByArticleNumber
        {
            get
            {
                return m_SortByArticleNumber;
            }

            set
            {
                if (SetAndNotify(ref m_SortByArticleNumber, value))
                {
                    if (value && SortByRelevance)
                    {
                        SortByRelevance = false;
                    }

                    m_RefreshAction.Invoke();
                }
            }
        }

        public FuseDisplaySorter(Action refreshAction)
        {
            // The setters call this action without a null check, so it must be non-null.
            m_RefreshAction = refreshAction;
        }

        public int Compare([AllowNull] IecFusesTableElement x, [AllowNull] IecFusesTableElement y)
        {
            if (SortByRelevance)
            {
                int result = m_SuggestionSortingComparer.Compare(x, y);
                return result;
            }
            else
            {
                // Null rows compare by a null Mlfb, and StringComparer orders null before any
                // string.
                int result = m_MlfbComparer.Compare(x?.Mlfb, y?.Mlfb);
                return result;
            }
        }
    }
}
