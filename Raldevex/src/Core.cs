using System;
using System.Collections.Generic;

namespace Raldevex
{
	/// <summary>
	/// Marks the table and record classes (Initialize, ToTable, ToString).
	/// </summary>
	public interface IBaseObejct
	{
	}

	/// <summary>
	/// The base that the game names for its table lookups.
	/// </summary>
	public class CData_Table_Base
	{
	}

	public enum LOG_TYPE { ERROR, WARN, WARNING, NORMAL, RESULT_LOG }

	/// <summary>
	/// The library's log goes to standard error, so it never mixes with what a program prints.
	/// </summary>
	public static class Log
	{
		public static void Message(LOG_TYPE type, string message)
		{
			Console.Error.WriteLine("[" + type + "] " + message);
		}
	}

	public enum AccountID : int { }
	public enum InstanceID : int { }
	public enum HostID : short { }
	public enum VERSION : int { }

	/// <summary>
	/// A row of a keyed table: the container hands it its key on Alloc and frees it on Clear.
	/// </summary>
	public interface IContents<K> : IDisposable
	{
		K GetKey1();
		void OnAlloc(K key);
		void OnFree();
	}

	/// <summary>
	/// Rows keyed by one key, in the order they were first allocated. Alloc of a key that is
	/// already there replaces that row.
	/// </summary>
	public class Container_C1<T, K> where T : IContents<K>, new()
	{
		private Dictionary<K, T> m_List = new Dictionary<K, T>();

		public int Count { get { return m_List.Count; } }

		public T Alloc(K key)
		{
			T t = new T();
			t.OnAlloc(key);
			m_List[t.GetKey1()] = t;
			return t;
		}

		/// <summary>
		/// The row under the key, or null (default) when there is none.
		/// </summary>
		public T GetAt1(K key)
		{
			T t;
			m_List.TryGetValue(key, out t);
			return t;
		}

		public T[] ToArray()
		{
			T[] list = new T[m_List.Count];
			m_List.Values.CopyTo(list, 0);
			return list;
		}

		public void Clear()
		{
			foreach (T t in m_List.Values) t.OnFree();
			m_List.Clear();
		}
	}
}
