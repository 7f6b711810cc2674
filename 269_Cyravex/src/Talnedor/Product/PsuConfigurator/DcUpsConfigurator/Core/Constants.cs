/*
 * Collects string keys for the DC UPS configurator's load reports. Nested structs group text IDs
 * for report headers, requested-value table titles, result titles and descriptions. Two more
 * structs hold plain identifiers for performance contexts and description positions. All members
 * are constants, so they are compiled into every place that uses them.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core
{
    internal class Constants
    {
        public struct Reports
        {
            public const string DefaultReportNameTextId = "DcUsvConfigurator.LoadDetails.Header";
            public const string DefaultReportNameSuffixTextId = "DcUsvConfigurator.Loads.Header";
            public const string LifetimeTitleTextId = "DcUsvConfigurator.Loads.Header.Lifetime";
        }

        public struct TableTitles
        {
            /// <summary>
            /// Parent key of this group; the other five keys extend it with one more dotted
            /// segment.
            /// </summary>
            public const string RequestedValues = "DcUsvConfigurator.Loads.Title.RequestedValues";
            public const string LoadCurrent = "DcUsvConfigurator.Loads.Title.RequestedValues.LoadCurrent";
            public const string BufferTime = "DcUsvConfigurator.Loads.Title.RequestedValues.BufferTime";
            public const string MinimalBufferVoltage = "DcUsvConfigurator.Loads.Title.RequestedValues.MinimalBufferVoltage";
            public const string AmbientTemperature = "DcUsvConfigurator.Loads.Title.RequestedValues.AmbientTemperature";
            public const string TargetLifeTime = "DcUsvConfigurator.Loads.Title.RequestedValues.TargetLifeTime";
        }
        
        public struct Titles
        {
            public const string ExpectedBufferTime = "DcUsvConfigurator.Loads.Title.ExpectedBufferTime";
            public const string RechargedTime = "DcUsvConfigurator.Loads.Title.RechargedTime";
        }

        public struct Descriptions
        {
            /// <summary>
            /// Extends the key in Titles.RechargedTime with a ".Description" suffix, so the two
            /// keys must change together.
            /// </summary>
            public const string RechargedTimeDescription = "DcUsvConfigurator.Loads.Title.RechargedTime.Description";
            public const string LifetimeOfBatteryDescription = "DcUsvConfigurator.Loads.Title.LifetimeOfBattery.Description";
            public const string LifetimeOfBatteryHeaderDescription = "DcUsvConfigurator.Loads.Title.LifetimeOfBatteryHeader.Description";
        }

        internal struct PerformanceContext
        {
            /// <summary>
            /// nameof yields the constant's own name, so the value here is "Performance", and
            /// renaming a constant changes its string value.
            /// </summary>
            public const string Performance = nameof(Performance);
            public const string Lifetime = nameof(Lifetime);
            public const string ArticleProperties = nameof(ArticleProperties);
        }

        internal struct DescriptionPosition
        {
            /// <summary>
            /// As with the context names, each value equals its constant's name, for example "Top".
            /// </summary>
            public const string Top = nameof(Top);
            public const string Bottom = nameof(Bottom);
        }
    }
}
