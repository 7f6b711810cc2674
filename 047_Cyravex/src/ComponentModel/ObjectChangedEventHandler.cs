/*
 * Handler type for INotifyObjectChanged.ObjectChanged, receiving the sender and an
 * ObjectChangedEventArgs.
 */
namespace Cyravex.ComponentModel
{
    public delegate void ObjectChangedEventHandler(object sender, ObjectChangedEventArgs e);
}
