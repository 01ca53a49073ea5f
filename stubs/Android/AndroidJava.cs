// Stand-in for Unity's Android Java bridge (AndroidJavaClass, AndroidJavaObject, AndroidJavaRunnable) and the Java side of the game's plugin.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		/// <summary>Only a test sets this: PayManager.pay and callBilling then answer paid.</summary>
		public static bool PayAnswersPaid;
		/// <summary>UMeng's online parameters; empty unless a test fills it.</summary>
		public static Dictionary<string, string> UMengConfigParams = new Dictionary<string, string>();
		/// <summary>The device model that PluginUtils.getModel reports.</summary>
		public const string DeviceModel = "Android SDK built for x86";

		public readonly string className;
		readonly string text;

		/// <summary>
		/// The arguments are ignored here, whereas Unity passes them on to the Java constructor.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args) : this(className, (string)null) { }

		AndroidJavaObject(string className, string text)
		{
			this.className = className;
			this.text = text;
		}

		public void Call(string methodName, params object[] args) { Invoke<object>(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Invoke<T>(methodName, args); }
		public void CallStatic(string methodName, params object[] args) { Invoke<object>(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Invoke<T>(methodName, args); }

		/// <summary>
		/// Only currentActivity and LENGTH_LONG give a real value here, whereas Unity reads any
		/// static field from Java; every other field gives an empty string, a bare java.lang.Object
		/// or the type's default.
		/// </summary>
		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("[Android] " + className + "." + fieldName);
			if (fieldName == "currentActivity")
				return (T)(object)new AndroidJavaObject("com.omp.support.unity.OMMainActivityUnity3D", (string)null);
			if (fieldName == "LENGTH_LONG")
				return (T)(object)1;
			return Plain<T>();
		}

		/// <summary>
		/// Unity calls the Java method through JNI, but this stub only logs the call and answers a
		/// few method names; any other name gives an empty string, a bare java.lang.Object or the
		/// type's default.
		/// </summary>
		T Invoke<T>(string method, object[] args)
		{
			args = args ?? new object[0];
			Debug.Log("[Android] " + className + "." + method + "(" + string.Join(", ", args.Select(Show)) + ")");
			switch (method)
			{
			case "currentActivity":
				return (T)(object)new AndroidJavaObject("com.omp.support.unity.OMMainActivityUnity3D", (string)null);
			case "getApplicationContext":
				return (T)(object)new AndroidJavaObject("android.content.Context", (string)null);
			case "getCacheDir":
				return (T)(object)new AndroidJavaObject("java.io.File", (string)null);
			case "makeText":
				return (T)(object)new AndroidJavaObject(className, args.Length > 1 ? Convert.ToString(args[1]) : "");
			case "show":
				Debug.Log("[Toast] " + text);
				break;
			case "runOnUiThread":
				((AndroidJavaRunnable)args[0])();
				break;
			case "getModel":
				return (T)(object)DeviceModel;
			case "getConfigParams":
				string value;
				return (T)(object)(UMengConfigParams.TryGetValue((string)args[0], out value) ? value : "");
			case "pay":
				if (className == "com.omp.common.PayManager")
					SendLater("ObjPay", "onPayResult");
				break;
			case "callBilling":
				SendLater("Test", "onConsumeFinished");
				break;
			}
			return Plain<T>();
		}

		/// <summary>The Java side answers through UnitySendMessage, which arrives on the next frame.</summary>
		static void SendLater(string objectName, string message)
		{
			string result = PayAnswersPaid ? "success" : "fail";
			Engine.Post(() =>
			{
				GameObject go = GameObject.Find(objectName);
				if (go == null)
					Debug.Log("[Android] UnitySendMessage: no object named " + objectName);
				else
					go.SendMessage(message, result);
			});
		}

		static T Plain<T>()
		{
			if (typeof(T) == typeof(string))
				return (T)(object)"";
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject("java.lang.Object", (string)null);
			return default(T);
		}

		static string Show(object a)
		{
			if (a is string)
				return "\"" + a + "\"";
			if (a is AndroidJavaObject)
				return ((AndroidJavaObject)a).className;
			if (a is AndroidJavaRunnable)
				return "runnable";
			return Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
