/*
 * Enumerates notification modes; All is zero, the others take explicit values one and two.
 */
namespace Cyravex.ComponentModel
{
    public enum NotificationMode
    {
        All,
        NonTransactional = 1,
        Transactional = 2,
    }
}
