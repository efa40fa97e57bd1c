// Stand-in for Unity's Android Java bridge: an object remembers what is set on it, and the activity's
// startActivity prints the intent it is handed, with its shared text.
using UnityEngine;

public class AndroidJavaObject {
	protected string className;
	string details = string.Empty;

	public AndroidJavaObject(string className) {
		this.className = className;
	}

	public T Call<T>(string methodName, params object[] args) {
		details += " " + args[args.Length - 1];
		return (T)(object)this;
	}

	public void Call(string methodName, params object[] args) {
		Engine.Show(className, methodName + " " + args[0]);
	}

	public override string ToString() {
		return className + details;
	}
}

public class AndroidJavaClass : AndroidJavaObject {
	public AndroidJavaClass(string className) : base(className) {
	}

	public T GetStatic<T>(string fieldName) {
		return (T)(object)new AndroidJavaObject(className + "." + fieldName);
	}
}
