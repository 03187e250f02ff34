// Replacement for NGUI's widgets: they keep their state and draw nothing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] float mAlpha = 1;

	public float alpha { get { return mAlpha; } set { mAlpha = System.Math.Clamp(value, 0f, 1f); } }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public UIFont bitmapFont;
}

public class UISprite : UIWidget
{
	public string spriteName;
	public float fillAmount = 1;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;

	/// <summary>The texture of the sprite, named as the sprite.</summary>
	public Texture mainTexture
	{
		get { return sprite2D == null ? null : new Texture { name = sprite2D.name }; }
	}

	/// <summary>Sizes the widget to its art; there is no art here.</summary>
	public void MakePixelPerfect() { }
}

public class UIButton : MonoBehaviour
{
	public string normalSprite;
	public Sprite normalSprite2D;
	public bool isEnabled = true;
}

/// <summary>Turning a toggle on turns off the others of its group (group 0 is none).</summary>
public class UIToggle : MonoBehaviour
{
	public int group;
	public bool startsActive;
	[SerializeField] bool mValue;

	public bool value
	{
		get { return mValue; }
		set { Set(value); }
	}

	public void Set(bool state)
	{
		mValue = state;
		if (!state || group == 0) return;
		foreach (UIToggle other in FindObjectsOfType<UIToggle>().Where(t => t != this && t.group == group))
			other.mValue = false;
	}
}

/// <summary>Lists its children in order.</summary>
public class UIGrid : MonoBehaviour
{
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++) list.Add(transform.GetChild(i));
		return list;
	}

	public Transform GetChild(int index) { return GetChildList()[index]; }

	/// <summary>Lays the children out; there is no layout without drawing.</summary>
	public void Reposition() { }
}

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue;

	/// <summary>Kept between 0 and 1.</summary>
	public float value { get { return mValue; } set { mValue = System.Math.Clamp(value, 0f, 1f); } }
}

public class UIPanel : MonoBehaviour
{
	public int depth;
}

public class UIFont : Object
{
	public UIFont replacement;
}

public class UILocalize : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
	public bool useMouse = true;
	public bool useTouch = true;
}

/// <summary>No frames are drawn, so the animation always stands at its first frame.</summary>
public class UISpriteAnimation : MonoBehaviour
{
	public void ResetToBeginning() { }
}

/// <summary>No frames are drawn, so the animation always stands at its first frame.</summary>
public class UI2DSpriteAnimation : MonoBehaviour
{
	public Sprite[] frames = new Sprite[0];

	public void ResetToBeginning() { }
}
