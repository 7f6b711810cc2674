// Names the iwlan triggered actions and helpers use: page/option names (IwlanStructureNames), article property keys (031) and the montage sets.
using System.Collections.Generic;
using Keys = Cyravex.Business.SelectionTool.Model.ArticleProperties.Keys;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.Model.IwlanConfigurator
{
    /// <summary>
    /// Nested static classes of const strings, each aliasing a name from IwlanStructureNames or
    /// from the ArticleProperties Keys alias. Callers in the iwlan code then refer to one place.
    /// Being const, the values are copied into the code that uses them when it is compiled.
    /// </summary>
    public static class IwlanConstants
    {
        public static class Pages
        {
            /// <summary>
            /// Same value as CommonVariables.PropertiesKeys.IwlanConfigurator below. Both alias the
            /// direct configurator's root name: here as a page name, there as a properties key.
            /// </summary>
            public const string IwlanConfigurator = IwlanStructureNames.RootNameDirectConfigurator;

            public const string Device = IwlanStructureNames.Globals.Device;

            public const string AccessoryPage = IwlanStructureNames.AccessoryPage.Name;
        }

        public static class Options
        {
            /// <summary>
            /// Same value as CommonVariables.PropertiesKeys.Antenna. The option name and the
            /// properties key are both IwlanStructureNames.AntennaComposition.Antenna.
            /// </summary>
            public const string Antenna = IwlanStructureNames.AntennaComposition.Antenna;

            public const string AntennaList = IwlanStructureNames.Globals.AntennaList;

            public const string AntennaConnectionCountWarning = IwlanStructureNames.DevicePage.AntennaConnectionCountWarning;
        }

        public static class ArticleProperties
        {
            /// <summary>
            /// Article property keys come from the shared Keys alias, not from IwlanStructureNames.
            /// They are used to read values of an article, not options of the graph.
            /// </summary>
            public const string AntennaConnectionsCount = Keys.AntennaConnectionsCount;

            public const string DirectConnectionOnly = Keys.DirectConnectionOnly;

            public const string RadioCardsCount = Keys.RadioCardsCount;
        }

        public static class CommonVariables
        {
            /// <summary>
            /// Keys under which values of the antenna composition and the antenna selector
            /// composition are stored. These values are the bushing, the outside placement and the
            /// three cable lengths.
            /// </summary>
            public static class PropertiesKeys
            {
                public const string IwlanConfigurator = IwlanStructureNames.RootNameDirectConfigurator;

                public const string Antenna = IwlanStructureNames.AntennaComposition.Antenna;

                public const string CabinetBushing = IwlanStructureNames.AntennaSelectorComposition.CabinetBushing;

                public const string IsPlacedOutside = IwlanStructureNames.AntennaSelectorComposition.IsPlacedOutside;

                public const string CableLengthClientBushing = IwlanStructureNames.AntennaSelectorComposition.CableLengthClientBushing;

                public const string CableLengthClientLp = IwlanStructureNames.AntennaSelectorComposition.CableLengthClientLp;

                public const string CableLengthSsdLp = IwlanStructureNames.AntennaSelectorComposition.CableLengthSsdLp;
            }

            public static class ArticlePropertiesKeys
            {
                public const string AntennaConnectionType = Keys.AntennaConnectionType;
            }
        }

        /// <summary>
        /// GetMontageSets is an iterator. Each enumeration starts over and yields the same five
        /// strings in the same fixed order, none of them null or empty.
        /// </summary>
        public static class MontageSets
        {
            /// <summary>
            /// All montage sets, i.e. every article that IwlanFilterHelper.GetMontageSetByProductLine allots to a product line.
            /// </summary>
            public static IEnumerable<string> GetMontageSets()
            {
                yield return "6GK5798-8MF00-0AA1";
                yield return "6GK5798-8MG00-0AA0";
                yield return "6GK5798-8ML00-0AB3";
                yield return "6GK5798-8MS00-0AA0";
                yield return "6GK5798-8MW00-0AA0";
            }
        }
    }
}
