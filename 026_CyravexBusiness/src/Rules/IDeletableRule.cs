/*
 * Declares the single Delete operation a deletable rule must provide.
 */
namespace Cyravex.Business.Rules
{
    public interface IDeletableRule
    {
        void Delete();
    }
}
