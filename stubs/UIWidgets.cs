// Stand-in for the UI toolkit's root, widgets and simple components: plain components that hold
// what the game's scripts read and write (text, sprite names, textures, alpha). Nothing is drawn;
// a widget's size is its transform's scale.
using System.Collections.Generic;
using UnityEngine;

// The root of the UI: its virtual screen is manualHeight pixels high.
public class UIRoot : MonoBehaviour
{
	public int manualHeight = 768;

	// Virtual pixels per screen pixel (1 when manualHeight is not set).
	public float pixelSizeAdjustment
	{
		get
		{
			if (manualHeight <= 0 || Screen.height <= 0)
			{
				return 1f;
			}
			return (float)manualHeight / Screen.height;
		}
	}

	// The value of the nearest UIRoot in the object's parents (itself first), else 1.
	public static float GetPixelSizeAdjustment(GameObject go)
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(go);
		return root != null ? root.pixelSizeAdjustment : 1f;
	}
}

// Base of everything shown: alpha and depth.
public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
	public int depth;

	// Nothing is drawn, so there is nothing to rebuild.
	public void MarkAsChanged()
	{
	}

	// Nothing is drawn, so there are no pixels to fit.
	public void MakePixelPerfect()
	{
	}
}

// A text.
public class UILabel : UIWidget
{
	public string text = "";
	public int lineWidth;
}

// A picture from an atlas, by sprite name. drawRegion: the drawn part (x, y, z, w), normalized.
public class UISprite : UIWidget
{
	public string spriteName = "";
	public UIAtlas atlas;
	public Vector4 drawRegion = new Vector4(0f, 0f, 1f, 1f);
}

public class UIFilledSprite : UISprite
{
}

public class UISlicedSprite : UISprite
{
}

// A picture from a texture; uvRect is the part of the texture shown.
public class UITexture : UIWidget
{
	public Material material;
	public Texture mainTexture;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

// A group of widgets with a common alpha.
public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

// A button; tweenTarget is the object its effects act on, its own object unless set.
public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;

	void Awake()
	{
		if (tweenTarget == null)
		{
			tweenTarget = gameObject;
		}
	}
}

// Lays out its children in a grid; the game only keeps a reference to it.
public class UIGrid : MonoBehaviour
{
}

// A text input: its label and the text shown while nothing was typed; nothing is typed here.
public class UIInput : MonoBehaviour
{
	public UILabel label;
	public string defaultText = "";
}

// Keeps its object at a place of a widget (widgetContainer); only the reference is used.
public class UIAnchor : MonoBehaviour
{
	public UIWidget widgetContainer;
}

// A sheet of named sprites.
public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name;
	}

	public List<Sprite> spriteList = new List<Sprite>();
}
