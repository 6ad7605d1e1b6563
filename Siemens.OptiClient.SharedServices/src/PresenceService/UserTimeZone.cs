/*
 * Maps Windows time zone ids, such as TimeZoneInfo.Local.Id, to the ids listed in an embedded
 * table. The static constructor runs once. It reads every embedded resource whose name ends in
 * windowsZones.tab, splits each line with GetFields, and fills the shared dictionary that
 * FindSystemTzTimeZoneById and CurrentTzTimeZone read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Siemens.OptiClient.SharedServices.PresenceService
{
	public abstract class UserTimeZone
	{
		private static Dictionary<string, string> _mappingWindowsTZID = new Dictionary<string, string>();

		public static string CurrentTzTimeZone
		{
			get
			{
				// Returns null when the current zone's id has no entry in the table.
				return FindSystemTzTimeZoneById(TimeZoneInfo.Local.Id);
			}
		}

		static UserTimeZone()
		{
			LoadRessources();
		}

		private static void LoadRessources()
		{
			Assembly executingAssembly = Assembly.GetExecutingAssembly();
			string[] manifestResourceNames = executingAssembly.GetManifestResourceNames();
			foreach (string text in manifestResourceNames)
			{
				if (text.EndsWith("windowsZones.tab"))
				{
					using (Stream stream = executingAssembly.GetManifestResourceStream(text))
					{
						using (TextReader reader = new StreamReader(stream))
						{
							LoadMappingZones(reader);
						}
					}
				}
			}
		}

		private static void LoadMappingZones(TextReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}
			string text;
			while ((text = reader.ReadLine()) != null)
			{
				if (!string.IsNullOrEmpty(text))
				{
					List<string> fields = GetFields(text, 2);
					if (fields != null && fields.Count >= 2)
					{
						// The first field becomes the value and the rest of the line becomes the
						// key, so the line "a b c" maps key "b c" to "a". Dictionary.Add throws on
						// a repeated key, and inside the static constructor that makes the type
						// fail to initialize.
						_mappingWindowsTZID.Add(fields[1], fields[0]);
					}
				}
			}
		}

		/// <summary>
		/// Splits a line into whitespace-separated fields and stops at '#'. When count is positive,
		/// the count-th field takes the rest of the line verbatim. Quoted runs may hold spaces and
		/// keep their quotes, and an unclosed quote throws. For example, x "p q" # r with count 0
		/// gives x and "p q", and "# only" gives an empty list.
		/// </summary>
		public static List<string> GetFields(string line, int count)
		{
			if (string.IsNullOrEmpty(line))
			{
				return null;
			}
			List<string> list = new List<string>();
			int i = 0;
			while (true)
			{
				while (i < line.Length && char.IsWhiteSpace(line[i]))
				{
					i++;
				}
				if (i >= line.Length || line[i] == '#')
				{
					break;
				}
				if (count > 0 && list.Count + 1 == count)
				{
					list.Add(line.Substring(i));
					break;
				}
				int num = i;
				do
				{
					if (line[i++] == '"')
					{
						do
						{
							if (i >= line.Length)
							{
								throw new Exception("Odd number of quotation marks");
							}
						}
						while (line[i++] != '"');
					}
				}
				while (i < line.Length && !char.IsWhiteSpace(line[i]) && line[i] != '#');
				if (i != num)
				{
					list.Add(line.Substring(num, i - num));
				}
			}
			return list;
		}

		public static string FindSystemTzTimeZoneById(string id)
		{
			if (string.IsNullOrEmpty(id))
			{
				// A null or empty id throws instead of returning null.
				throw new ArgumentException("id");
			}
			if (_mappingWindowsTZID.ContainsKey(id))
			{
				return _mappingWindowsTZID[id];
			}
			return null;
		}
	}
}
