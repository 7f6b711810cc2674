/*
 * Kinds of change a fact sender reports: insert, remove or update.
 */
namespace Cyravex.Rule
{
    public enum FactSenderAction
    {
        Insert,
        Remove,
        Update,
    }
}
