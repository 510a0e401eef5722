// Stand-in for the Unity engine: scene loading through registered scene builders.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string ActiveSceneName { get; private set; } = "";

		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		public static void LoadScene(string sceneName) {
			// With Engine.depth at zero this stub loads at once, while Unity always completes a
			// scene load in the next frame.
			if (Engine.depth > 0)
				Engine.pendingScene = sceneName;
			else
				Load(sceneName);
		}

		internal static void Load(string name) {
			if (name == null || !scenes.TryGetValue(name, out Action builder)) {
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
				return;
			}
			Engine.Batch(() => {
				Engine.UnloadScene();
				ActiveSceneName = name;
				try {
					builder();
				} catch (Exception e) {
					Debug.LogException(e);
				}
			});
		}

		internal static void Clear() {
			scenes.Clear();
			ActiveSceneName = "";
		}
	}
}
