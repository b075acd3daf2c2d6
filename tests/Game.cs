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

	public Game(params string[] args) : this(NewDataDir(), args) { }

	public Game(string data, params string[] args)
	{
		Data = data;
		Type host = m_context.LoadFromAssemblyName(new AssemblyName("Example")).GetType("Host");
		m_execute = host.GetMethod("Execute");
		Capture(() => host.GetMethod("Start").Invoke(null, new object[] { args.Concat(new[] { "--data", data }).ToArray() }));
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
		MethodInfo m = t.GetMethods(flags).FirstOrDefault(x => x.Name == member && x.GetParameters().Length == args.Length);
		object result = null;
		if (m != null) { Printed = Capture(() => { result = m.Invoke(null, args); }); return result; }
		PropertyInfo p = t.GetProperty(member, flags);
		return p != null ? p.GetValue(null) : t.GetField(member, flags).GetValue(null);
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
