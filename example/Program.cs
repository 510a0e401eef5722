// The start: does the engine's part and no more. It registers the scene builders, loads the login
// scene and runs the engine's frame loop on the console (commands from standard input).
using System;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
	public static class Program
	{
		public static void Main (string[] args)
		{
			Start (args.Length > 0 ? args [0] : null);
			Engine.RunConsole (Console.In, Console.Out);
		}

		/// <summary>
		/// Registers the scenes and loads the login scene. With a table type ("normal", "open",
		/// "joker", "muflis", "ak47", "hukum", "private"), choose_scene stands in for the menu and joins that table.
		/// </summary>
		public static void Start (string tableType)
		{
			SceneManager.RegisterScene (LoginScene.Name, LoginScene.Build);
			if (tableType != null)
				SceneManager.RegisterScene ("choose_scene", () => TableScene.BuildAndJoin (tableType));
			SceneManager.LoadScene (LoginScene.Name);
		}
	}
}
