using UnityEngine;

// Language button: each click switches between English and Chinese and tells the listeners.
public class LanguageSelection : MonoBehaviour {

	public delegate void LanguageChangeDelegate();

	public static event LanguageChangeDelegate onLanguageChangeEvent;

	void OnClick()
	{
		Localization loc = Localization.instance;

		if(loc.currentLanguage=="Chinese")
		{
			loc.currentLanguage = "English";
		}
		else
		{
			loc.currentLanguage = "Chinese";
		}

		if(onLanguageChangeEvent!=null)
			onLanguageChangeEvent();
	}
}
