/*
 * Delegates mapping an input to an output; the generic form maps TJson to TValue.
 */
namespace LitJson
{
	internal delegate object ImporterFunc (object input);
	public delegate TValue ImporterFunc<TJson,TValue> (TJson input);
}
