// Stand-in for NGUI, a UI library for Unity that no registry serves: only the members that the
// game's scripts call. NGUI sends OnPress(true) and OnPress(false) to a pressed button; the host does it here.
using UnityEngine;

public class UIPanel : MonoBehaviour { }

public class UILabel : MonoBehaviour {
	public string text;
}

public class UISprite : MonoBehaviour {
	public int depth;
}

public class UIButton : MonoBehaviour {
	public Color defaultColor;

	/// <summary>The colour the button shows.</summary>
	public Color color { get; private set; }

	public void UpdateColor(bool shouldBeEnabled, bool immediate) { color = defaultColor; }
}
