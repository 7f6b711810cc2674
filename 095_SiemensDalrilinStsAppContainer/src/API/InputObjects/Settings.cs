/*
 * Immutable unit-system and language strings, set once in the constructor.
 */
namespace Siemens.Dalrilin.Sts.AppContainer.API.InputObjects
{
    public class Settings
    {
        public string SystemOfUnits { get; }

        public string Language { get;}

        public Settings(string systemOfUnits, string language)
        {
            SystemOfUnits = systemOfUnits;
            Language = language;
        }
    }
}
