using System;
using System.Collections.Generic;
using UnityEngine;
using UniLua;

namespace UniLuax
{
	/// <summary>
	/// Keeps one Lua state and the datasets loaded into it. A dataset is the table that the chunk
	/// in resource "Database/&lt;name&gt;" returns, kept as the global of that name.
	/// </summary>
	public class LuaDatabase
	{
		public static readonly LuaDatabase sharedInstance = new LuaDatabase();

		private readonly ILuaState m_L = new LuaState();

		public ILuaState GetLuaState() { return m_L; }

		public int GetLuaTop() { return m_L.GetTop(); }

		public void SetLuaTop(int top) { m_L.SetTop(top); }

		/// <summary>
		/// Loads the dataset unless it is loaded; false when there is no such resource or its
		/// chunk gives no table.
		/// </summary>
		public bool Load(string name)
		{
			if (IsLoaded(name))
				return true;

			TextAsset asset = Resources.Load<TextAsset>("Database/" + name);
			if (asset == null)
				return false;

			int top = m_L.GetTop();
			bool loaded = m_L.L_DoString(asset.text) && m_L.GetTop() > top && m_L.IsTable(top + 1);
			if (loaded)
			{
				m_L.PushValue(top + 1);
				m_L.SetGlobal(name);
			}
			m_L.SetTop(top);
			return loaded;
		}

		public bool IsLoaded(string name)
		{
			PushDataset(name);
			bool loaded = m_L.IsTable(-1);
			m_L.Remove(-1);
			return loaded;
		}

		public bool Unload(string name)
		{
			if (!IsLoaded(name))
				return false;
			m_L.PushNil();
			m_L.SetGlobal(name);
			return true;
		}

		public bool Reload(string name)
		{
			Unload(name);
			return Load(name);
		}

		/// <summary>
		/// Pushes the dataset's table, or nil when it is not loaded.
		/// </summary>
		public void PushDataset(string name)
		{
			m_L.GetGlobal(name);
		}

		/// <summary>
		/// Pushes the dataset's value for id, or nil, and returns its absolute index.
		/// </summary>
		public int PushDatasetValue(string name, string id)
		{
			PushDataset(name);
			if (m_L.IsTable(-1))
			{
				m_L.PushString(id);
				m_L.RawGet(-2);
			}
			else
			{
				m_L.PushNil();
			}
			m_L.Remove(-2);
			return m_L.GetTop();
		}

		/// <summary>
		/// Walks the table at the top of the stack. Each record sits at -1 while fn runs with its
		/// key as a string; the walk then restores the stack itself, whatever fn left.
		/// </summary>
		public static void LuaTable_sForEach(ILuaState L, Action<ILuaState, string> fn)
		{
			int table = L.GetTop();
			L.PushNil();
			while (L.Next(table))
			{
				// The key is read from a copy: turning a number key into a string would break Next.
				L.PushValue(-2);
				string key = L.ToString(-1);
				L.SetTop(table + 2);
				fn(L, key);
				L.SetTop(table + 1);
			}
		}

		public List<string> GetDatasetSKeys(string name, bool sort, Comparison<string> pred, bool load)
		{
			List<string> keys = new List<string>();
			if (load && !Load(name))
				return keys;

			int top = m_L.GetTop();
			PushDataset(name);
			if (m_L.IsTable(-1))
				LuaTable_sForEach(m_L, (_L, key) => keys.Add(key));
			m_L.SetTop(top);

			if (sort)
			{
				if (pred == null)
					keys.Sort();
				else
					keys.Sort(pred);
			}
			return keys;
		}

		public Query CreateQuery(int index)
		{
			return new Query(m_L, index < 0 ? m_L.GetTop() + index + 1 : index);
		}

		/// <summary>
		/// Reads the fields of the value at one stack index; Dispose removes that value.
		/// </summary>
		public class Query : IDisposable
		{
			private readonly ILuaState m_L;
			private readonly int m_index;

			internal Query(ILuaState L, int index)
			{
				m_L = L;
				m_index = index;
			}

			public bool IsTable()
			{
				return m_L.IsTable(m_index);
			}

			/// <summary>
			/// The field as a string, or "" when it is missing.
			/// </summary>
			public string RawGetString(string field)
			{
				m_L.PushString(field);
				m_L.RawGet(m_index);
				string value = m_L.IsString(-1) ? m_L.ToString(-1) : string.Empty;
				m_L.Remove(-1);
				return value;
			}

			public void Dispose()
			{
				m_L.Remove(m_index);
			}
		}
	}
}
