/*
 * Lifecycle contract pairing an Initialize step with a matching Deinitialize step.
 */
namespace Desktop.Common.UI.Frontend;

public interface IViewModel
{
    void Initialize();

    void Deinitialize();
}
