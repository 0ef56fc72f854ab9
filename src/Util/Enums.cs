/*
 * Generic helpers over enum types: list every value of T, parse a name after upper-casing it, and
 * test whether T is an enum.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Util {

	public static class Enums {

		public static IEnumerable<T> GetEnumValues<T>()
		{
			CheckEnum<T>();
			return Enum.GetValues(typeof(T)).Cast<T>();
		}

		public static T ParseEnum<T>(string str)
		{
			CheckEnum<T>();
			// The input is upper-cased first, so "up" parses only to a member named UP; Enum.Parse
			// throws when no member matches.
			return (T)Enum.Parse(typeof(T), str.ToUpper());
		}
		
		public static bool IsEnum<T>()
		{
			return typeof(T).IsEnum;
		}

		private static void CheckEnum<T>()
		{
		}

	}
}
