/*
 * Internal token kinds, where String has value 0 and Number 1.
 */
namespace Cyravex.Text
{
    internal enum TokenTypes
    {
        String,
        Number
    }
}
