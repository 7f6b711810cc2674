// Missing type of this part, written from its caller (CalculationReportBase): the comment of a feeder followed by its footnote text.
using System;
using System.Linq;

namespace Siemens.Dalrilin.CPD.Common.FootNotes
{
    /// <summary>
    /// Joins the comment of a feeder's additional info and the text of its footnote key.
    /// </summary>
    public static class CommentFootnoteHelper
    {
        /// <summary>
        /// Comment and footnote text on separate lines; a missing part is left out, and with neither the result is empty.
        /// </summary>
        public static string GetCompleteCommentAndFootnoteString(IFeederIec feeder, ITextProvider textProvider)
        {
            var additionalInfo = feeder?.AdditionalInfo;
            string footnote = string.IsNullOrEmpty(additionalInfo?.Footnote)
                ? null
                : textProvider?.GetText(additionalInfo.Footnote) ?? additionalInfo.Footnote;
            return string.Join(Environment.NewLine, new[] { additionalInfo?.CommentDe, footnote }.Where(part => !string.IsNullOrEmpty(part)));
        }
    }
}
