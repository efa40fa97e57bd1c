// Stand-in for the 2D Toolkit plug-in (tk2d): text meshes print the text they commit when it changes,
// sprites print the sprite or colour they are given, and buttons are components that can be disabled.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
	public string text = string.Empty;
	string shown = string.Empty;

	public void Commit() {
		if((text ?? string.Empty) != shown) {
			shown = text ?? string.Empty;
			Engine.Show(gameObject.name, "\"" + shown.Replace("\n", "\\n") + "\"");
		}
	}
}

public class tk2dSprite : MonoBehaviour {
	Color tint = Color.white;

	public Color color {
		get { return tint; }
		set {
			tint = value;
			Engine.Show(gameObject.name, "colour " + value);
		}
	}

	public void SetSprite(string spriteName) {
		Engine.Show(gameObject.name, "sprite " + spriteName);
	}
}

public class tk2dButton : MonoBehaviour {
}
