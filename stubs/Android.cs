// Stand-in for the phone's Java side (AndroidJavaClass, AndroidJavaObject): it records the intent
// that a share builds and prints it, with the chooser, when the activity starts it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		protected string m_className;
		object m_value;
		string m_action, m_type;
		Dictionary<string, object> m_extras = new Dictionary<string, object>();

		public AndroidJavaObject(string className, params object[] args) { m_className = className; }

		public T Call<T>(string methodName, params object[] args)
		{
			switch (methodName)
			{
				case "setAction": m_action = (string)args[0]; break;
				case "setType": m_type = (string)args[0]; break;
				case "putExtra": m_extras[(string)args[0]] = args[1]; break;
			}
			return (T)(object)this;
		}

		public void Call(string methodName, params object[] args)
		{
			if (methodName != "startActivity") return;
			AndroidJavaObject chooser = (AndroidJavaObject)args[0], intent = (AndroidJavaObject)chooser.m_value;
			Console.WriteLine("[share] " + chooser.m_type + ": " + intent.m_action + " " + intent.m_type + string.Concat(intent.m_extras.Select(e => " " + e.Key + "=" + e.Value)));
		}

		public T GetStatic<T>(string fieldName)
		{
			if (fieldName == "currentActivity") return (T)(object)new AndroidJavaObject("android.app.Activity");
			return (T)(object)((fieldName.StartsWith("ACTION_") ? "android.intent.action." : "android.intent.extra.") + fieldName.Substring(fieldName.IndexOf('_') + 1));
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			AndroidJavaObject o = new AndroidJavaObject(methodName == "parse" ? "android.net.Uri" : "android.content.Intent");
			o.m_value = args[0];
			if (methodName == "createChooser") o.m_type = (string)args[1];
			return (T)(object)o;
		}

		public override string ToString() { return m_value == null ? m_className : m_value.ToString(); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
