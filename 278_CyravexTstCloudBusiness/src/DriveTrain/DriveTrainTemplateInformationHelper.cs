/*
 * Maps a motor article number to drive-train template data by matching its leading characters
 * against a fixed table of six entries. Each entry holds a motor prefix, a template article number
 * and a format string for new numbers. GetTemplateArticleMlfb and GetProductNumberTemplate look up
 * an entry by prefix, and the two Is methods test whether a number matches a prefix or a template.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.TstCloud.Business.DriveTrain
{
    public static class DriveTrainTemplateInformationHelper
    {
        /// <summary>
        /// No prefix starts with another, so at most one entry can match a given number and the
        /// order of the list does not change the result. In the format strings, argument 0 is
        /// padded to two digits and argument 1 to seven. The last two entries ignore argument 0 and
        /// write a literal 00.
        /// </summary>
        private static List<TemplateInformation> DriveTrainTemplateInformationList { get; } = new List<TemplateInformation>
        {
            new TemplateInformation("1FK2", "T1A01000000000", "T1A01{0:D2}{1:D7}"),
            new TemplateInformation("1FK7", "T1A02000000000", "T1A02{0:D2}{1:D7}"),
            new TemplateInformation("1FT7", "T1A03000000000", "T1A03{0:D2}{1:D7}"),
            new TemplateInformation("1PH8", "T1A04000000000", "T1A04{0:D2}{1:D7}"),
            new TemplateInformation("1LE1", "T1A05000000000", "T1A0500{1:D7}"),
            new TemplateInformation("1MB1", "T1A06000000000", "T1A0600{1:D7}")
        };

        public static string GetTemplateArticleMlfb(DriveTrainCreationRequest creationRequest)
        {
            // Null is rejected here because StartsWith in the lookup would otherwise throw
            // NullReferenceException. An empty string passes this check, matches no prefix and
            // ends in the ArgumentException below.
            if (creationRequest.MotorMlfb == null)
            {
                throw new ArgumentNullException("MotorMlfb", "MotorMlfb is null");
            }

            // For example, MotorMlfb "1PH8..." matches the fourth entry and the method returns
            // "T1A04000000000".
            TemplateInformation templateInformation = DriveTrainTemplateInformationList
                    .FirstOrDefault(k => creationRequest.MotorMlfb.StartsWith(k.MotorMlfbPrefix));

            if (templateInformation == null)
            {
                throw new ArgumentException("Can not find Template for motor '" + creationRequest.MotorMlfb + "'", "creationRequest");
            }

            return templateInformation.TemplateMlfb;
        }

        /// <summary>
        /// Determain if the template of the dt gearfox is used
        /// </summary>
        /// <param name="mlfb"></param>
        /// <returns></returns>
        public static bool IsDriveTrainTemplateMlfb(string mlfb)
        {
            // Uses exact, case-sensitive string equality against the six template numbers, so a
            // null input gives false.
            return DriveTrainTemplateInformationList.Any(item => item.TemplateMlfb == mlfb);
        }

        /// <summary>
        /// Determain if a given mlfb can be a motor of the driveTrain gearbox
        /// </summary>
        /// <param name="mlfb"></param>
        /// <returns></returns>
        public static bool IsDriveTrainMotorMlfb(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                return false;
            }

            // Uses the same prefix test as the lookups, so true here means
            // GetProductNumberTemplate will find an entry for this input.
            return DriveTrainTemplateInformationList.Any(item => mlfb.StartsWith(item.MotorMlfbPrefix));
        }

        public static string GetProductNumberTemplate(string motorMlfb)
        {
            // For motor "1FK7...", this returns "T1A02{0:D2}{1:D7}", which string.Format with the
            // arguments 3 and 42 turns into "T1A02030000042".
            var templateInformation = DriveTrainTemplateInformationList
                .FirstOrDefault(item => motorMlfb.StartsWith(item.MotorMlfbPrefix));

            // There is no null check here, so a null motorMlfb throws NullReferenceException in
            // StartsWith. An unmatched number throws NotImplementedException.
            if (templateInformation == null)
            {
                // This function should only be called if the template is known
                throw new NotImplementedException("Don't know what to do if template can not be found");
            }

            return templateInformation.NewMlfbTemplate;
        }

        /// <summary>
        /// An immutable table row; all three values are set only through the constructor.
        /// </summary>
        private sealed class TemplateInformation
        {
            public TemplateInformation(string motorMlfbPrefix, string templateMlfb, string newMlfbTemplate)
            {
                MotorMlfbPrefix = motorMlfbPrefix;
                TemplateMlfb = templateMlfb;
                NewMlfbTemplate = newMlfbTemplate;
            }

            public string MotorMlfbPrefix { get; }

            public string TemplateMlfb { get; }

            public string NewMlfbTemplate { get; }
        }
    }
}
