/*
 * Exposes read-only Data, with HasData saying whether any is present.
 */
namespace Cyravex.Windows.DragAndDrop
{

    public interface IDataSender
    {

        object Data { get; }

        bool HasData { get; }

    }

}
