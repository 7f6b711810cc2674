using System;
using Cyravex.Shared.FeatureFlag;

namespace Shared.Plugin.Features
{
    /// <summary>
    /// Schaltet die Funktionallität für die Protokollierung von Text-Bearbeitungen im Artikellexikon ab oder an.
    /// </summary>
    public class EnableArticleTextLogging : Feature
    {
        private EnableArticleTextLogging()
        {
        }

        /// <summary>
        /// The Id below ends in 0, default in 1 and enabled in 2; all three must remain distinct.
        /// </summary>
        public static FeatureMode DefaultMode { get; } = Create(Guid.Parse("6c3abdf1-66f1-11e7-9598-0800200c9a66"));

        public static FeatureMode EnabledMode { get; } = Create(Guid.Parse("6c3abdf2-66f1-11e7-9598-0800200c9a66"));

        /// <summary>
        /// Single shared instance; the private constructor forbids others.
        /// </summary>
        public static EnableArticleTextLogging Instance { get; } = new EnableArticleTextLogging();
        public override Guid Id => Guid.Parse("6c3abdf0-66f1-11e7-9598-0800200c9a66");
    }
}
