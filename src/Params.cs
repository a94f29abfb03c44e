using System.Collections.Generic;

// Values handed from one level to the next (the chosen album, the carousel position).
public static class Params
{
	private static Dictionary<string, object> values = new Dictionary<string, object>();

	//------------------------------------------------
	public static void Put(string key, object value)
	{
		values[key] = value;
	}

	//------------------------------------------------
	// default(T) when the key is missing or holds a value of another type
	public static T Get<T>(string key)
	{
		object value;
		if (key != null && values.TryGetValue(key, out value) && value is T)
		{
			return (T)value;
		}
		return default(T);
	}
}
