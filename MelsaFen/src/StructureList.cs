/*
 * Stores Structure objects by name; every lookup, add and remove first maps the key through one
 * static synonym table, so an alias and its primary name reach the same entry.
 */
using System.Collections.Generic;


namespace MelsaFen
{
	public class StructureList : SerializableDictionary<string, Structure>
	{
		/// <summary>
		/// Static, so every StructureList instance shares the same alias mapping.
		/// </summary>
		private static Dictionary<string, string> _synonyms = new Dictionary<string, string>();

		private string PrimaryName(string key)
		{
			// A key without a synonym is used unchanged, and only one mapping step is made.
			return !_synonyms.ContainsKey(key) ? key : _synonyms[key];
		}

		public bool ContainsKey(string key)
		{
			return base.ContainsKey(PrimaryName(key));
		}

		public new Structure this[string key]
		{
			get
			{
				return base[PrimaryName(key)];
			}
		}


		public new bool Remove(string key)
		{
			return base.Remove(PrimaryName(key));
		}

		public new void Add(string key, Structure structure)
		{
			base.Add(PrimaryName(key), structure);
		}

		/// <summary>
		/// The first mapping registered for a name wins, and later calls with that name are ignored
		/// rather than throwing.
		/// </summary>
		public static void AddSynonym(string name, string structureType)
		{
			if (!_synonyms.ContainsKey(name))
			{
				_synonyms.Add(name, structureType);
			}
		}
	}
}
