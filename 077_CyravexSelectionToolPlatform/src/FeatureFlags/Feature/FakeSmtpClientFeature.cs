/*
 * Singleton feature definition with a fixed id and two modes, a default and an enabling one, each
 * created from its own fixed GUID through the inherited Create.
 */
using System;
using Cyravex.Shared.FeatureFlag;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Feature
{
    public sealed class FakeSmtpClientFeature : global::Cyravex.Shared.FeatureFlag.Feature
    {
        /// <summary>
        /// Private, so the static Instance stays the only instance.
        /// </summary>
        private FakeSmtpClientFeature()
        {
        }

        public static FeatureMode DefaultMode { get;} = Create(new Guid("DEE579F8-7BA5-4F50-A146-FB683B58F91D"));
        public static FeatureMode EnableMode { get; } = Create(new Guid("EF12E4F4-8928-4F73-8769-C7DFDF3ABBE9"));

        public static FakeSmtpClientFeature Instance { get; } = new FakeSmtpClientFeature();

        /// <summary>
        /// Expression-bodied, so each read builds a new but equal Guid.
        /// </summary>
        public override Guid Id => new Guid("73C68552-B43A-4FF4-9B17-53012B90D1B8");
    }
}
