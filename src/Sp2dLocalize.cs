/*
 * At start, replaces a UITexture's texture, or else a UI2DSprite's sprite, with the asset of the
 * same name under the current language's Resources folder. A UIButton on the same object then
 * takes the new sprite as its normal sprite. The static loaders build the same path.
 */
using UnityEngine;
using System;

public class Sp2dLocalize : MonoBehaviour
{
	void Start()
	{
		if (GetComponent<UITexture>())
		{
			GetComponent<UITexture>().mainTexture = GetTexture(GetComponent<UITexture>().mainTexture.name);
		}
		else if (GetComponent<UI2DSprite>())
		{
			GetComponent<UI2DSprite>().sprite2D = GetSp2D(GetComponent<UI2DSprite>().mainTexture.name);

			if(GetComponent<UIButton>())
			{
				GetComponent<UIButton>().normalSprite2D = GetComponent<UI2DSprite>().sprite2D;
			}
		}
	}

	void Update()
	{
	}

	static public T GetObject<T>(string name) where T : UnityEngine.Object
	{
		return Resources.Load<T>("localization/" + Localization.language + "/" + name);
	}

	static public Sprite GetSp2D(string name)
	{
		return Resources.Load<Sprite>("localization/" + Localization.language + "/" + name);
	}

	static public Texture GetTexture(string name)
	{
		return Resources.Load<Texture>("localization/" + Localization.language + "/" + name);
	}
}
