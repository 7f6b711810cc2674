/*
 * Declares one hook that receives an IMaster to initialize.
 */
using Cyravex.Annotations;
using Cyravex.SelectionEngine.Core;

namespace Cyravex.Base.SelectionEngine
{
	[PublicAPI]
	public interface IMasterInitializer
	{
		void Initialize(IMaster master);
	}
}
