/*
 * Contract for items that write their state into a JSON node and restore it from one.
 */
using SimpleJSON;

namespace Market
{
	public interface IItemStorageable
	{
		JSONNode Node();
		void Parse(JSONNode node);
	}
}
