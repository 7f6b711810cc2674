/*
 * Holds the fuse-count choice for the view while acting as a filter that accepts every fuse table
 * row. When the selected count changes, it raises change notification and calls the optional
 * callback. It then narrows the offered counts to that one value, or returns them to the default
 * list.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.DeviceSelection.Iec.Fused;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.ViewModels
{
    /// <summary>
    /// This is a Pseudo Filter, apparently. 
    /// </summary>
    public class FuseCountPseudoFilter : PropertyChangedBase, IFilter<IecFusesTableElement>
    {
        /// <summary>
        /// Shared default choices, which are also the starting value of AvailableValues.
        /// </summary>
        private static readonly int[] m_DefaultValues = { 1, 3, 4 };

        private readonly Action<int> m_ValueSelectedAction;
        private int m_SelectedValue;
        private bool m_IsEnabled = true;
        private IEnumerable<int> m_AvailableValues = m_DefaultValues;

        public IEnumerable<int> AvailableValues
        {
            get { return m_AvailableValues; }
            set
            {
                SetAndNotify(ref m_AvailableValues, value);
            }
        }

        public int SelectedValue
        {
            get { return m_SelectedValue; }
            set
            {
                if (SetAndNotify(ref m_SelectedValue, value))
                {
                    // The callback runs before AvailableValues is updated, so during the call it
                    // still sees the old list.
                    m_ValueSelectedAction?.Invoke(value);

                    // Selecting 2 offers only [2]. Selecting 3, or 0, offers 1, 3, 4 again.
                    if (value > 0 && !m_DefaultValues.Contains(value))
                    {
                        AvailableValues = new[] { value };
                    }
                    else
                    {
                        AvailableValues = m_DefaultValues;
                    }
                }
            }
        }

        public bool IsEnabled
        {
            get { return m_IsEnabled; }
            set { SetAndNotify(ref m_IsEnabled, value); }
        }

        public FuseCountPseudoFilter(Action<int> valueSelectedAction = null)
        {
            m_ValueSelectedAction = valueSelectedAction;
        }

        public bool Matches(IecFusesTableElement value)
        {
            // Every row matches, so the fuse count never removes rows through this filter.
            return true;
        }
    }
}
