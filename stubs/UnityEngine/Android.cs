// Stand-in for the phone's Java side (AndroidJavaObject / AndroidJavaClass): each call is logged and
// answers the default of its type; a Java object answer is another stand-in object.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Debug.Log("[Java] new " + className + "(" + string.Join(", ", args) + ")");
		}

		public void Call(string methodName, params object[] args)
		{
			Log(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Log(methodName, args);
			return Default<T>(methodName);
		}

		protected void Log(string member, object[] args)
		{
			Debug.Log("[Java] " + className + "." + member + "(" + string.Join(", ", args) + ")");
		}

		protected T Default<T>(string member)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + member);
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName)
		{
			Log(fieldName, new object[0]);
			return Default<T>(fieldName);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Call<T>(methodName, args);
		}
	}
}
