// Stand-in for Prime31's shared plugin classes (Json switch, HTTPVerb, JsonExtensions); Prime31.Facebook is in Facebook.cs.
using System.Collections;

namespace Prime31
{
	public static class Json
	{
		// Prime31 picks its SimpleJson parser over MiniJSON when set; here both are MiniJSON.
		public static bool useSimpleJson = false;
	}

	public enum HTTPVerb { GET, POST, PUT, DELETE }

	public static class JsonExtensions
	{
		public static string toJson(this IDictionary obj)
		{
			return MiniJSON.jsonEncode(obj);
		}
	}
}
