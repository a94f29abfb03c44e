// Stand-in for the engine's bridge to the phone's platform classes and the app's plugin: nothing runs
// on the other side; every call is printed as "Android: <class>.<member>(<args>)". A call asking for
// an object gives a new object (named "<class>.<member>"), any other result type its default value;
// only the apps installed on the phone (GAME_INSTALLED_APPS: package names, comma-separated) have a
// launch intent.
// What the phone's side would send back, the host sends as a message.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;

		internal AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void Call(string methodName, params object[] args)
		{
			Print(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Print(methodName, args);
			if (methodName == "getLaunchIntentForPackage" && Array.IndexOf((Environment.GetEnvironmentVariable("GAME_INSTALLED_APPS") ?? "").Split(','), args[0]) < 0)
			{
				return default(T);
			}
			return Result<T>(methodName);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Print(methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Print(methodName, args);
			return Result<T>(methodName);
		}

		public T GetStatic<T>(string fieldName)
		{
			Print(fieldName, null);
			return Result<T>(fieldName);
		}

		public override string ToString()
		{
			return className;
		}

		void Print(string member, object[] args)
		{
			Console.WriteLine("Android: " + className + "." + member + "(" + Arguments(args) + ")");
		}

		T Result<T>(string member)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject(className + "." + member);
			}
			return default(T);
		}

		static string Arguments(object[] args)
		{
			if (args == null)
			{
				return "";
			}
			string[] parts = new string[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				object a = args[i];
				parts[i] = a == null ? "null"
					: a is string ? "\"" + a + "\""
					: a is bool ? ((bool)a ? "true" : "false")
					: Convert.ToString(a, CultureInfo.InvariantCulture);
			}
			return string.Join(", ", parts);
		}
	}

	// A platform class: making one calls nothing; its static members are called through it.
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
