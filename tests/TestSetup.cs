using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
	// The engine keeps its saved settings in a folder of this run's own.
	[ModuleInitializer]
	internal static void Init()
	{
		// The process id keeps concurrent test runs from sharing saved settings.
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
	}
}
