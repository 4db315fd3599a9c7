using System.Collections.Generic;
using System;
using Common;
using Common.Collections.Generic;
using Common.UnityEngine;
using UnityEngine;
using UniLuax;
using LuaEntity = UniLua.LuaTable;
using UniLua;

namespace Database
{
	/// <summary>
	/// Represents a collection of records.
	/// </summary>
	/// <remarks>
	/// Each member variable stands for a field of a record.
	/// </remarks>
	public partial class ModelInfo
	{
		// No explict ctor, free to extend the class in the other part of the partial class.

		#region Private Staff
		private const string DBName = "modelInfo";
		static private List<string> m_ids = null;
		static private Common.Collections.Generic.Lit.Dictionary<string, ModelInfo> m_idCache = new Common.Collections.Generic.Lit.Dictionary<string, ModelInfo>();
		#endregion

		#region Static

		/// <summary>
		/// The static constructor, it is required for "static query support".
		/// </summary>
		static ModelInfo()
		{
            // Runs once on first use of the type; the table is marked auto-loaded only when this
            // load succeeds.
            if (UniLuax.LuaDatabase.sharedInstance.Load(DBName))
                DBLoadedItems.MarkAutoLoaded(DBName, typeof(ModelInfo));
		}

		public static string DbName { get { return DBName; } }

		/// <summary>
		/// Gets all cache data.
		/// </summary>
		/// <value>
		/// The id cache data.
		/// </value>
		public static Common.Collections.Generic.Lit.Dictionary<string, ModelInfo> idCacheData
		{
			get
			{
				return m_idCache;
			}
		}

		/// <summary>
		/// No-op empty function for touching. Take care when using lazy loading!
		/// </summary>
		public static void Touch() {}

		/// <summary>
		/// Ensure the database is loaded.
		/// </summary>
		/// <returns></returns>
		public static bool EnsureLoaded()
		{
			return LuaDatabase.sharedInstance.Load(DBName);
		}

		/// <summary>
		/// Loads the database.
		/// </summary>
		/// <returns>true on loaded.</returns>
		public static bool Load()
		{
			return LuaDatabase.sharedInstance.Load(DBName);
		}

		public static bool IsLoaded()
		{
			return LuaDatabase.sharedInstance.IsLoaded(DBName);
		}

		/// <summary>
		/// Unloads the database.
		/// </summary>
		/// <returns>true on unloaded.</returns>
		public static bool Unload()
		{
			return LuaDatabase.sharedInstance.Unload(DBName);
		}

		/// <summary>
		/// Reload this instance.
		/// </summary>
		/// <returns></returns>
		public static bool Reload()
		{
			bool rc = LuaDatabase.sharedInstance.Reload(DBName);
			// The cache is cleared even when the reload fails, so later reads go back to the
			// database and not to stale entries.
			ClearCache();
			return rc;
		}

		/// <summary>
		/// Cache all data
		/// </summary>
		/// <returns></returns>
		public static int CacheAll()
		{
			// Entries from an earlier pass are dropped first, which keeps Add from meeting a key
			// that is already present.
			ClearCache();

			LuaDatabase db = LuaDatabase.sharedInstance;
			ILuaState L = db.GetLuaState();
			int top = db.GetLuaTop();

			try
			{
				db.PushDataset(DBName);
				LuaDatabase.LuaTable_sForEach(L,
				(_L, id) =>
				{
					// Index -1 is the stack top, where the record being visited is expected to sit
					// during the walk.
					using (LuaDatabase.Query q = db.CreateQuery(-1))
					{
						ModelInfo entry = ReadOne(q, id);
						// Records that are not tables are skipped, so the count returned can be
						// lower than the number of keys.
						if (entry != null)
							m_idCache.Add(id, entry);
					}
				});
			}
			finally
			{
				// Restoring the saved top drops the pushed dataset even if reading a record
				// throws.
				db.SetLuaTop(top);
			}
			return m_idCache.Count;
		}

		/// <summary>
		/// Clears the cache.
		/// </summary>
		public static void ClearCache()
		{
			m_idCache.Clear();
			// Forces the next GetKeys call to fetch the key list again.
			m_ids = null;
		}
		
		/// <summary>
		/// Sweeps the cache; nothing is removed.
		/// </summary>
		public static int Sweep(bool force = false)
		{
			return 0;
		}

		/// <summary>
		/// Gets the keys.
		/// </summary>
		/// <param name="sort">true to sort result.</param>
        /// <param name="pred">User defined comparison predicate.</param>
		/// <returns>Return a string list.</returns>
		public static List<string> GetKeys(bool sort = false, System.Comparison<string> pred = null)
		{
			// The key list is fetched once and reused until ClearCache; sort and pred only shape
			// that first fetch.
			if (m_ids == null)
			{
				m_ids = LuaDatabase.sharedInstance.GetDatasetSKeys(DBName, sort, pred, true);
			}

		    var list = m_ids;
			if (sort)
			{
				// Sorting works on a copy so the shared list keeps its order between calls.
				var cnt = m_ids.Count;
				list = new List<string>(cnt);
				for (int i = 0; i < cnt; ++i) list.Add(m_ids[i]);
				
				if (pred == null)
                    list.Sort();
                else
                    list.Sort(pred);
			}

			return list;
		}

		/// <summary>
		/// Read one record.
		/// </summary>
		/// <param name="q">The handle of query.</param>
		/// <param name="id">The tag of this record.</param>
		private static ModelInfo ReadOne(LuaDatabase.Query q, string id)
		{
			if (q.IsTable())
			{
				var entry = new ModelInfo();
				entry.m_material = q.RawGetString("material");
				return entry;
			}
			return null;
		}

		/// <summary>
		/// Gets one record of this database by id.
		/// </summary>
		/// <param name="id">The identifier.</param>
		/// <returns>The result on success, otherwise null.</returns>
		public static ModelInfo Get(string id)
		{
			ModelInfo entry = null;
			if (m_idCache.TryGetValue(id, out entry))
				return entry;

			var db = LuaDatabase.sharedInstance;
			int index = db.PushDatasetValue(DBName, id);
			var L = db.GetLuaState();
			// A value that is not a table is popped here so the stack stays balanced.
			if (!L.IsTable(index))
			{
				L.Remove(index);
				return null;
			}

			using (var q = db.CreateQuery(index))
			{
				entry = ReadOne(q, id);
				if (entry != null)
				{
					// Only records that were read are cached; a missing id is looked up again on
					// every call.
					m_idCache.Add(id, entry);
					return entry;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the specified record cached in id cache.
		/// </summary>
		/// <param name="id">The identifier.</param>
		/// <returns>The result on success, otherwise null.</returns>
		public static ModelInfo GetCached(string id)
		{
			ModelInfo entry = null;
			if (m_idCache.TryGetValue(id, out entry))
				return entry;
			return null;
		}

		#endregion
	}
}
