/*
 * Names the kinds an accessory option can be, as string constants to compare against a type name
 * held as text; each value equals its member name.
 */
namespace Cyravex.Base.ValueObjects.ModuleAccessories
{
    public struct AccessoryOptionTypes
    {
        public const string Boolean = "Boolean";

        public const string Text = "Text";

        public const string Number = "Number";

        public const string List = "List";

        public const string Article = "Article";

        public const string Header = "Header";

        public const string Graphic = "Graphic";

        public const string Information = "Information";

        public const string StubGraphic = "StubGraphic";
    }
}
