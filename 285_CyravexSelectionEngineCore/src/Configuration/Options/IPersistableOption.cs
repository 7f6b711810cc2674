// IPersistableOption: an option whose choice the master can write into a saved selection and restore from it
// (the state behind SerializeViewModels/DeserializeViewModels; missing from the first commit).
namespace Cyravex.SelectionEngine.Core.Configuration.Options
{
    public interface IPersistableOption : IConfigurationPart
    {
        string GetState();

        void SetState(string state);
    }
}
