using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Abstract base entry type for all filter log entries
    /// </summary>
    public abstract class FilterLogEntryBase
    {
        /// <summary>
        /// Called for the entry whose filter removed all remaining MLFBs, to explain why nothing
        /// was found.
        /// </summary>
        public abstract SelectionFailureReasons CreateFailureReason();

        /// <summary>
        ///     Returns the number of MLFBs left before this subfilter was executed
        /// </summary>
        public int MlfbCountBefore { get; set; }

        /// <summary>
        ///     Returns the number of MLFBs achieved after this subfilter was executed
        /// </summary>
        public int MlfbCountAfter { get; set; }

        public IList<string> MlfbsBefore { get; private set; } // MLFBs before filtering
        public IList<string> MlfbsAfter { get; private set; } // MLFBs after filtering

        /// <summary>
        /// Initilizes a new <see cref="FilterLogEntryBase"/>
        /// </summary>
        protected FilterLogEntryBase()
        {
            this.MlfbsBefore = new List<string>();
            this.MlfbsAfter = new List<string>();
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            // Counts are stored separately from the lists and are not derived from them, so the
            // two can differ.
            builder.AppendLine("mlfb count before filtering=" + MlfbCountBefore + ", mlfb count after filtering=" + MlfbCountAfter);

            //Mlfb List Before
            StringBuilder mlfbBefore = new StringBuilder();
            for (int i = 0; i < MlfbsBefore.Count; i++)
            {
                mlfbBefore.Append(MlfbsBefore[i] + " ");
            }
            builder.AppendLine("MLFBs before: " + mlfbBefore);


            //Mlfb List After
            mlfbBefore = new StringBuilder();
            for (int i = 0; i < MlfbsAfter.Count; i++)
            {
                mlfbBefore.Append(MlfbsAfter[i] + " ");
            }
            builder.AppendLine("MLFBs after: " + mlfbBefore);           

            return builder.ToString();
        }

        /// <summary>
        /// Replaces the list reference instead of copying it, so later changes by the caller show
        /// up in the log.
        /// </summary>
        internal void InitMlfbsBefore(IList<string> mlfbs)
        {
            ArgumentValidator.AssertNotNull<IList<string>>(() => mlfbs);
            MlfbsBefore = mlfbs;
        }

        internal void InitMlfbsAfter(IList<string> mlfbs)
        {
            ArgumentValidator.AssertNotNull<IList<string>>(() => mlfbs);
            MlfbsAfter = mlfbs;
        }


    }
}
