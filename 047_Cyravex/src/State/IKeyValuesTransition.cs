/*
 * String-keyed transition declaring Target as IKeyValuesState through the new modifier.
 */
namespace Cyravex.State
{
    public interface IKeyValuesTransition : IKeyValuesTransition<string>, ITransitionBase
    {
        new IKeyValuesState Target { get; set; }
    }
}
