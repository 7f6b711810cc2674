/*
 * Pairs the CanReceiveData test with ReceiveData for the same ReceiverData argument.
 */
namespace Cyravex.Windows.DragAndDrop
{
    public interface IDataReceiver
    {
        bool CanReceiveData(ReceiverData data);
        void ReceiveData(ReceiverData data);
    }
}
