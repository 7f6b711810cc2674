/*
 * Looks up a display text by its id for the given culture.
 */
namespace Cyravex.Talnedor.Product.SafetyEvaluation.Adapter;

public interface IApplicationTextAdapter
{
	string Translate(string textId, System.Globalization.CultureInfo culture);
}
