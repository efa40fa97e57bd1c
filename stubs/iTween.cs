// Stand-in for the iTween plug-in's iTweenEvent: playing a named tween prints it on the object it moves,
// e.g. "Panel_Over: Show".
using UnityEngine;

public class iTweenEvent : MonoBehaviour {
	GameObject target;
	string tweenName;

	public static iTweenEvent GetEvent(GameObject obj, string name) {
		return new iTweenEvent { target = obj, tweenName = name };
	}

	public void Play() {
		Engine.Show(target.name, tweenName);
	}
}
