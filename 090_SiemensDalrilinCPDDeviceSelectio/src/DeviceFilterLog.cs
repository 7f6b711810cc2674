/*
 * Collects the steps of one device search and the failure reasons for that search, and renders
 * both as text. Entries must be added in filtering order, because ExtractFailureReasonsFromLog
 * takes the reason from the first entry whose MLFB count dropped to zero. ToString writes the
 * failure reasons first, then each entry followed by a blank line.
 */
using System.Collections.Generic;
using System.Globalization;
using Siemens.Dalrilin.PmdDataLib.Common;
using System.Text;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
     /// Contains all steps of the filter log. Must be instanciated for every search.
    /// </summary>
    public class DeviceFilterLog
    {
        public IList<FilterLogEntryBase> FilterLogEntries { get; private set; }
        public SelectionFailureReasons FailureReasons { get; set; }
        public PmdProductGroup ProductGroup { get; set; }

        /// <summary>
        /// Culture is set only in the constructor, and the single-argument constructor passes null.
        /// </summary>
        public CultureInfo Culture { get; }

        public DeviceFilterLog(PmdProductGroup productGroup, CultureInfo culture)
        {
            FilterLogEntries = new List<FilterLogEntryBase>();
            FailureReasons = new SelectionFailureReasons();
            ProductGroup = productGroup;
            Culture = culture;
        }

        public DeviceFilterLog(PmdProductGroup productGroup) : this(productGroup, null)
        {

        }

        /// <summary>
        /// When no entry reached zero MLFBs, FailureReasons keeps its current value, including any
        /// reasons already added to it.
        /// </summary>
        public virtual void ExtractFailureReasonsFromLog()
        {
            if (FilterLogEntries != null)
            {
                foreach (FilterLogEntryBase entry in FilterLogEntries)
                {
                    if (entry.MlfbCountAfter == 0)
                    {
                        // Only the first entry that emptied the MLFB list is used, and its reasons
                        // replace the existing ones instead of being merged into them.
                        FailureReasons = entry.CreateFailureReason();
                        break;
                    }
                }
            }
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            if (this.FailureReasons != null)
            {
                builder.AppendLine(this.FailureReasons.ToString());
            }            

            // Write all entries
            foreach (FilterLogEntryBase entry in FilterLogEntries)
            {
                builder.AppendLine(entry.ToString());
                builder.AppendLine();
            }
            return builder.ToString();
        }
    }
}
