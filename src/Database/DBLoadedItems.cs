using System;
using System.Collections.Generic;

namespace Database
{
	/// <summary>
	/// The databases that loaded themselves on first use, by name, with the type that holds each.
	/// </summary>
	public static class DBLoadedItems
	{
		public static readonly Dictionary<string, Type> autoLoaded = new Dictionary<string, Type>();

		public static void MarkAutoLoaded(string name, Type type)
		{
			autoLoaded[name] = type;
		}
	}
}
