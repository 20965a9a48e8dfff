/*
 * Builds a SimpleJSON document of strings with quotes, backslashes and newlines, a float, a bool,
 * an array and a nested object, prints it, and parses the text back. It checks that each value
 * survives the round trip and that missing entries read as null.
 */
using SimpleJSON;
using Xunit;

public class JsonTests
{
	[Fact]
	public void ADocumentThatJsonClassAndArrayPrintParsesBackToTheSameValues()
	{
		JSONClass doc = new JSONClass();
		doc["Key"] = "a \"quoted\"\\ key\n";
		doc["Stock"] = new JSONData(12.5f);
		doc["Bought"] = new JSONData(true);
		JSONArray list = new JSONArray();
		// The key given to JSONArray.Add is dropped, so the array holds two items reached by index
		// 0 and 1, as the Count and index checks below expect.
		list.Add("x", "first");
		list.Add("y", new JSONData(7));
		doc.Add("List", list);
		JSONClass nested = new JSONClass();
		nested["Level"] = "3";
		doc["Nested"] = nested;

		JSONNode read = JSON.Parse(doc.ToString());

		Assert.Equal("a \"quoted\"\\ key\n", read["Key"].Value);
		Assert.Equal(12.5f, read["Stock"].AsFloat);
		Assert.True(read["Bought"].AsBool);
		Assert.Equal(2, read["List"].Count);
		Assert.Equal("first", read["List"][0].Value);
		Assert.Equal(7, read["List"][1].AsInt);
		Assert.Equal(3, read["Nested"]["Level"].AsInt);
		// A missing key or an out-of-range index reads back as a node that compares equal to null
		// rather than throwing, so only the == null form is checked.
		Assert.True(read["Missing"] == null);
		Assert.True(read["List"][5] == null);
	}
}
