using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game through the start's own code and types input codes into it, as a user
// would. A launch begins as a new process of the app would: every static is cleared and its
// initializer run again.
public abstract unsafe class GameTest {
	protected StringWriter output;
	protected MainProcessCode mainProcessCode;

	protected void launch(bool fresh = true) {
		if(fresh) {
			File.Delete("PlayerPrefs.txt");
		}
		foreach(Type type in new[] { typeof(MainProcessCode), typeof(GameObject) }.SelectMany(t => t.Assembly.GetTypes())) {
			foreach(FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly)) {
				field.SetValue(null, null);
			}
			if(type.TypeInitializer != null) {
				((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())();
			}
		}
		Console.SetOut(output = new StringWriter());
		Program.start();
		mainProcessCode = GameObject.Find("System/MainProcessCode").GetComponent<MainProcessCode>();
	}

	protected void input(params string[] lines) {
		foreach(string line in lines) {
			Program.input(line);
		}
	}

	protected int printed(string text) {
		return output.ToString().Split(text).Length - 1;
	}

	protected bool shown(GameObject screen, string path) {
		return screen.transform.FindChild(path).gameObject.activeSelf;
	}

	protected string text(GameObject screen, string path) {
		return screen.transform.FindChild(path).GetComponent<TextMesh>().text;
	}
}
