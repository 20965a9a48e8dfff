// Stand-in for the Unity engine's Java bridge: AndroidJavaClass binds to the C# class of that full name (in stubs/).
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { }
		/// <summary>
		/// Calls nothing: gives a new AndroidJavaObject when T is AndroidJavaObject and default(T)
		/// otherwise, whereas Unity invokes the named Java method through JNI.
		/// </summary>
		public T Call<T>(string methodName, params object[] args)
		{
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(methodName) : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly Type type;
		public AndroidJavaClass(string className) : base(className)
		{
			type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
				?? throw new Exception("no Java class " + className);
		}

		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }
		public T GetStatic<T>(string fieldName)
		{
			const BindingFlags f = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
			FieldInfo field = type.GetField(fieldName, f);
			return (T)(field != null ? field.GetValue(null) : type.GetProperty(fieldName, f).GetValue(null));
		}

		object Invoke(string name, object[] args)
		{
			MethodInfo m = type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length)
				?? throw new Exception("no Java method " + type.FullName + "." + name);
			ParameterInfo[] ps = m.GetParameters();
			object[] a = args.Select((v, i) => v is IConvertible && !ps[i].ParameterType.IsInstanceOfType(v) ? Convert.ChangeType(v, ps[i].ParameterType) : v).ToArray();
			try { return m.Invoke(null, a); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}
	}
}
