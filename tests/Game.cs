using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One launch of the game through its host, in a load context of its own, so that the game's
/// statics start afresh as in a new process. Commands go in as typed; what the host prints comes back.
/// </summary>
sealed class Game : IDisposable
{
	static readonly string[] Own = { "Example", "Assembly-CSharp", "UnityEngine" };
	readonly Context m_context = new Context();
	readonly MethodInfo m_execute;
	readonly StringWriter m_log = new StringWriter();
	public readonly string Data;

	sealed class Context : AssemblyLoadContext
	{
		public Context() : base(true) { }
		protected override Assembly Load(AssemblyName name)
		{
			return Own.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
		}
	}

	/// <summary>Starts with the given options; without --data, in a new empty folder.</summary>
	public Game(params string[] args)
	{
		int i = Array.IndexOf(args, "--data");
		Data = i >= 0 ? args[i + 1] : NewDataDir();
		if (i < 0) args = args.Concat(new[] { "--data", Data }).ToArray();
		Type host = m_context.LoadFromAssemblyName(new AssemblyName("Example")).GetType("Host");
		m_execute = host.GetMethod("Execute");
		Capture(() => host.GetMethod("Start").Invoke(null, new object[] { args }));
	}

	public static string NewDataDir() { return Directory.CreateTempSubdirectory("game").FullName; }

	/// <summary>The engine's log (standard error) so far.</summary>
	public string Log { get { return m_log.ToString(); } }

	/// <summary>Runs the commands and returns what the host printed.</summary>
	public string Run(params string[] commands)
	{
		return Capture(() => { foreach (string c in commands) m_execute.Invoke(null, new object[] { c }); });
	}

	/// <summary>The lines that "show" prints.</summary>
	public string Show() { return Run("show"); }

	/// <summary>A static member of a type in the launch, called or read by reflection.</summary>
	public object Static(string assembly, string type, string member, params object[] args)
	{
		Type t = m_context.LoadFromAssemblyName(new AssemblyName(assembly)).GetType(type, true);
		const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		MethodInfo m = t.GetMethods(flags).FirstOrDefault(x => x.Name == member && x.GetParameters().Length == args.Length
			&& x.GetParameters().Zip(args, (p, a) => a == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a)).All(ok => ok));
		object result = null;
		if (m != null) { Printed = Capture(() => { result = m.Invoke(null, args); }); return result; }
		PropertyInfo p = t.GetProperty(member, flags);
		return p != null ? p.GetValue(null) : t.GetField(member, flags).GetValue(null);
	}

	/// <summary>A value of an enum of the launch.</summary>
	public object EnumValue(string assembly, string type, string value)
	{
		return Enum.Parse(m_context.LoadFromAssemblyName(new AssemblyName(assembly)).GetType(type, true), value);
	}

	/// <summary>A field or property of an object of the launch, public or not.</summary>
	public static object Get(object target, string member)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			PropertyInfo p = t.GetProperty(member, flags | BindingFlags.DeclaredOnly);
			if (p != null) return p.GetValue(target);
			FieldInfo f = t.GetField(member, flags | BindingFlags.DeclaredOnly);
			if (f != null) return f.GetValue(target);
		}
		throw new MissingMemberException(target.GetType().Name, member);
	}

	/// <summary>The component of the given type on the active object of that name.</summary>
	public object Component(string objectName, string typeName)
	{
		return ComponentOf(Static("UnityEngine", "UnityEngine.GameObject", "Find", objectName), typeName);
	}

	/// <summary>The component of the given type on an object of the launch.</summary>
	public static object ComponentOf(object gameObject, string typeName)
	{
		return ((System.Collections.IEnumerable)Get(gameObject, "m_components")).Cast<object>().First(c => c.GetType().Name == typeName);
	}

	/// <summary>What the host printed during the last Static call.</summary>
	public string Printed { get; private set; }

	string Capture(Action action)
	{
		TextWriter oldOut = Console.Out, oldError = Console.Error;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Console.SetError(m_log);
		try { action(); }
		finally
		{
			Console.SetOut(oldOut);
			Console.SetError(oldError);
		}
		return output.ToString();
	}

	public void Dispose()
	{
		m_context.Unload();
	}
}
