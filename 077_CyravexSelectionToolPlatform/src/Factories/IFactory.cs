// Missing from the first commit: the interface of Factory<T> that 079 and 269 take in.
namespace Cyravex.SelectionTool.Platform.Factories;

public interface IFactory<out T>
{
    T Create();
}
