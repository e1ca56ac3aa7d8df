// Stand-in for the Unity engine (UnityEngine): the Java bridge of Android. The device is not here:
// a call is written to the log with its arguments and answers default values.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;
		public AndroidJavaObject (string className, params object[] args) { this.className = className; Note ("new", args); }
		void Note (string what, object[] args)
		{
			Debug.Log ("Android: " + className + " " + what + " (" + string.Join (", ", args ?? new object[0]) + ")");
		}
		public void Call (string methodName, params object[] args) { Note (methodName, args); }
		public T Call<T> (string methodName, params object[] args) { Note (methodName, args); return default (T); }
		public void CallStatic (string methodName, params object[] args) { Note (methodName, args); }
		public T CallStatic<T> (string methodName, params object[] args) { Note (methodName, args); return default (T); }
		public T Get<T> (string fieldName) { Note (fieldName, null); return default (T); }
		public T GetStatic<T> (string fieldName) { Note (fieldName, null); return default (T); }
		public void Dispose () { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread () { Debug.Log ("Android: AttachCurrentThread"); return 0; }
	}
}
