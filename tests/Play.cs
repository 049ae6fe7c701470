using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A run of the README's start: a scene of the example, typed commands, and what came out.
public sealed class Play
{
	readonly StringWriter output = new StringWriter();
	readonly Session session;

	public Play(string scene, string prefsFile = null)
	{
		session = new Session(output, scene, prefsFile);
	}

	public Play Do(params string[] commands)
	{
		foreach (string command in commands)
			session.Run(command);
		return this;
	}

	public string Output
	{
		get { return output.ToString(); }
	}

	// What the last frame drew, as the command screen prints it.
	public string Screen()
	{
		return Printed("screen");
	}

	// The active objects, as the command objects prints them.
	public string Objects()
	{
		return Printed("objects");
	}

	public string Printed(string command)
	{
		int start = output.ToString().Length;
		session.Run(command);
		return output.ToString().Substring(start);
	}
}
