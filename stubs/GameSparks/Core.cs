// Stand-in for the GameSparks SDK's core data types: only the members the game's scripts call.
// Not the SDK; the requests are answered by the in-process GameServer beside this file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace GameSparks.Core
{
	public static class GS
	{
		/// <summary>When false every request answers an "error", as a lost connection would.</summary>
		public static bool Available = true;
	}

	public interface IGameSparksTimer { }

	public class GSData
	{
		public GSData(IDictionary<string, object> data) { BaseData = data; }

		public IDictionary<string, object> BaseData { get; private set; }

		object Get(string key) { return BaseData.TryGetValue(key, out object value) ? value : null; }

		public string GetString(string key) { return Get(key) as string; }

		public int? GetInt(string key) { object v = Get(key); return v == null ? (int?)null : Convert.ToInt32(v); }

		public long? GetNumber(string key) { object v = Get(key); return v == null ? (long?)null : Convert.ToInt64(v); }

		public double? GetDouble(string key) { object v = Get(key); return v == null ? (double?)null : Convert.ToDouble(v); }

		internal GSData GetGSData(string key) { return Get(key) is IDictionary<string, object> d ? new GSData(d) : null; }

		public List<GSData> GetGSDataList(string key)
		{
			return (Get(key) as IEnumerable<object>)?.Select(row => new GSData((IDictionary<string, object>)row)).ToList();
		}

		public List<GSData> GetObjectList(string key) { return GetGSDataList(key); }
	}

	public class GSObject : GSData
	{
		public GSObject(IDictionary<string, object> data) : base(data) { }
	}

	/// <summary>The data a request sends.</summary>
	public class GSRequestData : GSData
	{
		public GSRequestData() : base(new Dictionary<string, object>()) { }

		public void AddString(string key, string value) { BaseData[key] = value; }
		public void AddNumber(string key, long value) { BaseData[key] = value; }
		public void AddBoolean(string key, bool value) { BaseData[key] = value; }
		public void AddStringList(string key, List<string> value) { BaseData[key] = value; }
	}

	public class GSEnumerable<T> : IEnumerable<T>
	{
		readonly List<GSData> rows;
		readonly Func<GSData, T> wrap;

		public GSEnumerable(List<GSData> rows, Func<GSData, T> wrap) { this.rows = rows; this.wrap = wrap; }

		public IEnumerator<T> GetEnumerator() { return rows.Select(wrap).GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}

namespace GameSparks.Platforms
{
	public interface IGameSparksWebSocket { }
}

namespace GameSparks.RT
{
	/// <summary>The real-time namespace that OnlineManager imports; nothing in it is called.</summary>
	public static class RealTime { }
}
