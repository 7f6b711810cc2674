/*
 * Immutable record of a disclaimer's text IDs, optional acceptance time, kind and priority, all
 * set once by one of two constructors.
 */
using System;

namespace Cyravex.Plugin
{
    /// <summary>
    ///   Represents disclaimer information about an <see cref="NetworkInfo" />
    /// </summary>
    [PublicAPI]
    public class DisclaimerInfo
    {
        /// <summary>
        /// Short form: the type becomes License, priority int.MaxValue and the title an empty
        /// string.
        /// </summary>
        public DisclaimerInfo(string textId, DateTime? acceptDate)
        {
            TextId = textId;
            AcceptDate = acceptDate;
            DisclaimerInfoType = DisclaimerInfoType.License;
            Priority = int.MaxValue;
            TitleTextId = string.Empty;
        }

        /// <summary>
        /// Full form copies every argument into its property; a null acceptDate leaves AcceptDate
        /// null.
        /// </summary>
        public DisclaimerInfo(string titleTextId, string textId, DateTime? acceptDate, DisclaimerInfoType disclaimerInfoType, int priority)
        {
            TitleTextId = titleTextId;
            TextId = textId;
            AcceptDate = acceptDate;
            DisclaimerInfoType = disclaimerInfoType;
            Priority = priority;
        }

        public DateTime? AcceptDate { get; }

        public DisclaimerInfoType DisclaimerInfoType { get; }

        public int Priority { get; }

        public string TextId { get; }

        public string TitleTextId { get; }
    }
}
