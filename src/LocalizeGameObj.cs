using UnityEngine;

public class LocalizeGameObj : MonoBehaviour
{
	public bool active;
	public string ignoreLanguage;

	// Use this for initialization
	void Start ()
	{
		// active applies to every language except ignoreLanguage, which gets the opposite state.
		if (Localization.language == ignoreLanguage)
		{
			gameObject.SetActive(!active);
		}
		else
		{
			gameObject.SetActive(active);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
