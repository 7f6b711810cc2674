/*
 * Settable counterpart of Settings, holding unit-system and language strings.
 */
namespace Siemens.Dalrilin.Sts.AppContainer.API.Model.Interfaces
{
    public interface ISettings
    {
        public string SystemOfUnits { get; set; }

        public string Language { get; set; }
    }
}
