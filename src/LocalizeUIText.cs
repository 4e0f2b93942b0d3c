/*
 * Localizes a sibling UI Text once. Awake hides the text, then the first Start or Update that
 * finds Localizator initialized replaces it with Localizator.Localize of its current value, shows
 * it and destroys this component. Without a Text, the component removes itself on Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Localize the component that this script is attached to.
/// </summary>


[SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters",
	MessageId = "NGUILocalizer.cs: Localize()")]
public class LocalizeUIText : MonoBehaviour
{
	private Text text;

	private void Awake()
	{
		if (!text)
		{
			text = GetComponent<Text>();
			if (text)
			{
				text.enabled = false;
			}
		}

		if (!text)
		{
			Destroy(this);
		}
	}

	private void Start()
	{
		if (Localizator.isInited)
		{
			MakeLocalized();
		}
	}

    public void ForceUpdate() {
		MakeLocalized ();
	}


	private void Update()
	{
		if (text)
		{
			MakeLocalized();
		}
	}

	private void MakeLocalized()
	{
		if (Application.isPlaying)
		{
			if (Localizator.isInited)
			{
				if (!text)
				{
					text = GetComponent<Text>();
				}

				text.text = Localizator.Localize(text.text);
				text.enabled = true;
				UnityEngine.Object.Destroy(this);
			} else if (Application.isEditor)
			{
				if (!text)
				{
					text = GetComponent<Text>();
				}
				Localizator.ForceInit();
				text.text = Localizator.Localize(text.text);
				text.enabled = true;
				UnityEngine.Object.Destroy(this);
			}
		}
	}
}
