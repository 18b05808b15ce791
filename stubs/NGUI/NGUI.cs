// Small working replacement of the engine's UI kit (NGUI 2): widgets, labels, sprites, textures,
// panels, anchors, image buttons, grids and the helpers that the game's scripts call. Drawing is
// not done; the state that the scripts set and read is kept. Taps and presses come from the host.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	/// <summary>Snaps the widget to whole pixels.</summary>
	public void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		Vector3 s = transform.localScale;
		transform.localPosition = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), p.z);
		transform.localScale = new Vector3(Mathf.RoundToInt(s.x), Mathf.RoundToInt(s.y), s.z);
	}
}

public class UIFont : MonoBehaviour { }

public class UIAtlas : MonoBehaviour { }

public class UILabel : UIWidget
{
	public UIFont font;
	public string text = "";
}

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }

	public UIAtlas atlas;
	public string spriteName = "";
	public Type type = Type.Simple;
	public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public Vector4 clipRange;
}

/// <summary>Keeps the object at its place offset by a share of the screen.</summary>
public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset;
	Vector3 basePosition;

	void Awake() { basePosition = transform.localPosition; }

	void Update()
	{
		transform.localPosition = basePosition + new Vector3(relativeOffset.x * Screen.width, relativeOffset.y * Screen.height, 0f);
	}
}

/// <summary>Shows the sprite for its state; isEnabled switches its collider.</summary>
public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite = "";
	public string hoverSprite = "";
	public string pressedSprite = "";
	public string disabledSprite = "";

	public bool isEnabled
	{
		get { Collider col = collider; return col != null && col.enabled; }
		set
		{
			Collider col = collider;
			if (col != null) col.enabled = value;
			UpdateImage();
		}
	}

	void UpdateImage()
	{
		if (target != null) target.spriteName = isEnabled ? normalSprite : disabledSprite;
	}

	void OnPress(bool pressed)
	{
		if (isEnabled && target != null) target.spriteName = pressed ? pressedSprite : normalSprite;
	}
}

/// <summary>Lays its active children out in cells, in order.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			int col = maxPerLine > 0 ? i % maxPerLine : i;
			int row = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3(col * cellWidth, -row * cellHeight, child.localPosition.z);
			i++;
		}
	}
}

/// <summary>A scrolled panel; ResetPosition scrolls back to where it began.</summary>
public class UIDraggablePanel : MonoBehaviour
{
	Vector3 startPosition;

	void Awake() { startPosition = transform.localPosition; }

	public void ResetPosition() { transform.localPosition = startPosition; }
}

/// <summary>Marks a widget whose drags scroll the draggable panel above it.</summary>
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void Start()
	{
		for (Transform t = transform; t != null && draggablePanel == null; t = t.parent)
			draggablePanel = t.GetComponent<UIDraggablePanel>();
	}
}

public class IgnoreTimeScale : MonoBehaviour { }

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	public static T AddWidget<T>(GameObject go) where T : UIWidget, new()
	{
		int depth = CalculateNextDepth(go);
		GameObject child = AddChild(go);
		child.name = typeof(T).Name;
		T widget = child.AddComponent<T>();
		widget.depth = depth;
		return widget;
	}

	/// <summary>A box collider sized to the widgets under the object.</summary>
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
		Vector3 size = Vector3.one;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
		{
			Vector3 s = w.transform.localScale;
			size = new Vector3(Mathf.Max(size.x, Mathf.Abs(s.x)), Mathf.Max(size.y, Mathf.Abs(s.y)), 1f);
		}
		box.size = size;
		return box;
	}

	public static int CalculateNextDepth(GameObject go)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>())
			if (w.depth > depth) depth = w.depth;
		return depth + 1;
	}
}
