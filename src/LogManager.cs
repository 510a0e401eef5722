/*
 * A singleton that outlives scene loads and registers a log callback in Awake. The callback
 * forwards each error or exception message, with its stack trace, to VLog.DroidLog and ignores
 * other log types.
 */
using UnityEngine;

public class LogManager : MonoBehaviour {


	public static LogManager instance = null;
	public int a;
	void Awake ()
	{
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy (gameObject);
		
		DontDestroyOnLoad (gameObject);

		Application.RegisterLogCallback(HandleLog);
	}

	void Start () {

	}

	public void HandleLog(string condition, string stackTrace, LogType type) {

		if (type == LogType.Exception || type == LogType.Error) {
			AssemblyCSharp.VLog.DroidLog (new string[]{ condition, stackTrace });
		}

	}
}
