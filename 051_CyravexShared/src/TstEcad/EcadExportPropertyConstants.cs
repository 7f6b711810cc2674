/*
 * Groups the allowed string values for the text-valued export properties, one nested class per
 * property. Each constant is set through nameof, so its value is exactly its own identifier, case
 * included, and renaming a constant also changes the string it stands for.
 */
namespace Cyravex.Shared.TstEcad;

public static class EcadExportPropertyConstants
{
    public static class CableInstallationMethodInside
    {
        /// <summary>
        /// The Inside and Outside classes hold identical strings, so a value alone does not tell
        /// which side it came from; the property it belongs to does.
        /// </summary>
        public const string B1Single = nameof(B1Single);
        public const string B2Multi = nameof(B2Multi);
        public const string CMulti = nameof(CMulti);
        public const string EMulti = nameof(EMulti);
    }
    
    public static class CableInstallationMethodOutside
    {
        public const string B1Single = nameof(B1Single);
        public const string B2Multi = nameof(B2Multi);
        public const string CMulti = nameof(CMulti);
        public const string EMulti = nameof(EMulti);
    }
    
    public static class StartType
    {
        public const string Direct = nameof(Direct);
        public const string Reversing = nameof(Reversing);
        public const string StarDelta = nameof(StarDelta);
    }

    public static class LoadFeederStandard
    {
        /// <summary>
        /// Values are mixed case, such as "Iec" and "Ul", so ordinal comparison against upper-case
        /// text fails.
        /// </summary>
        public const string Iec = nameof(Iec);
        public const string Ul = nameof(Ul);
    }
    
    public static class ConnectionType
    {
        public const string DirectConnection = nameof(DirectConnection);
        public const string SingleWire = nameof(SingleWire);
    }
    
    public static class ConstructionType
    {
        public const string TypeC = nameof(TypeC);
        public const string TypeF = nameof(TypeF);
        public const string TypeA = nameof(TypeA);
    }
    
    public static class OverloadProtection
    {
        /// <summary>
        /// Like all groups here, these are plain strings, so their order carries no meaning, unlike
        /// enum values.
        /// </summary>
        public const string Thermal = nameof(Thermal);
        public const string Electronic = nameof(Electronic);
        public const string Simocode = nameof(Simocode);
    }
    
    public static class StartingTechnology
    {
        public const string Standard = nameof(Standard);
        public const string Hybrid = nameof(Hybrid);
    }
}
