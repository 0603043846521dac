// Stand-in for the Unity engine's Android bridge and the Android activity around the game (ads,
// purchase, messages): runOnUiThread runs the runnable; every other call is logged as
// "activity METHOD ARGS" for the example to print. It never reports a purchase.
namespace UnityEngine {

public delegate void AndroidJavaRunnable();

public class AndroidJavaObject {
	public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();

	public void Call(string methodName, params object[] args) {
		if (methodName == "runOnUiThread") ((AndroidJavaRunnable)args[0])();
		else Host.log.Add("activity " + methodName + " " + string.Join(" ", args));
	}
}

public class AndroidJavaClass : AndroidJavaObject {
	public AndroidJavaClass(string className) { }
}
}
