using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and the room service are static, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace AssemblyCSharp.Tests
{
	/// <summary>
	/// Each test starts from an empty engine, room service and player store.
	/// </summary>
	public abstract class EngineTest : IDisposable
	{
		protected EngineTest ()
		{
			Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", Path.Combine (Path.GetTempPath (), "playerprefs-tests.json"));
			Engine.Reset ();
			RoomService.Reset ();
			PlayerPrefs.DeleteAll ();
		}

		public void Dispose ()
		{
			Engine.Reset ();
			RoomService.Reset ();
		}
	}
}
