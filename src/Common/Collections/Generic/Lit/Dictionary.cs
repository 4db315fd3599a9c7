/*
 * Subclass of the generic Dictionary under its own namespace, adding no members.
 */
namespace Common.Collections.Generic.Lit
{
	public class Dictionary<TKey, TValue> : System.Collections.Generic.Dictionary<TKey, TValue>
	{
	}
}
