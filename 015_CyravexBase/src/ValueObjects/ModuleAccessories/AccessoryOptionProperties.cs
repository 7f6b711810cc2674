/*
 * Gathers string constants that name the properties of an accessory option, plus two lowercase
 * status values.
 */
namespace Cyravex.Base.ValueObjects.ModuleAccessories
{
    /// <summary>
    /// Only constants live here; being const, each value is copied into calling assemblies at
    /// compile time, so changing one means rebuilding those assemblies.
    /// </summary>
    public struct AccessoryOptionProperties
    {
        public const string Active = "Active";

        public const string AllowEmptyItem = "AllowEmptyItem";

        public const string BackgroundColor = "BackgroundColor";

        public const string Description = "Description";

        public const string GraphicContent = "GraphicContent";

        public const string GraphicPath = "GraphicPath";

        public const string Id = "Id";

        public const string InfoUrl = "InfoUrl";

        public const string IsHidden = "IsHidden";

        public const string Name = "Name";

        public const string Required = "Required";

        public const string Selected = "Selected";

        public const string SelectionMode = "SelectionMode";

        public const string ShowTechnicalCompare = "ShowTechnicalCompare";

        public const string Status = "Status";

        /// <summary>
        /// Unlike the other members, whose value equals their name, this one and the next are
        /// lowercase, so plain string equality against them is case-sensitive.
        /// </summary>
        public const string StatusIncomplete = "incomplete";

        public const string StatusUndefined = "undefined";

        public const string Text = "Text";

        public const string UrlText = "UrlText";

        public const string Value = "Value";

        public const string Visible = "Visible";

        public const string MinValue = "MinValue";

        public const string MaxValue = "MaxValue";

        public const string StepSize = "StepSize";
    }
}
