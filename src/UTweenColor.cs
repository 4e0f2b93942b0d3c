/*
 * Tints every Image on this object and its descendants linearly from From to To. The images are
 * collected once in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UTweenColor : UTween
{
	public Color From;
	public Color To;
	public bool childEffect;

	private List<Image> Images;
	private Image tempImage;
	
	internal void Awake()
	{       
		Images = new List<Image>();
	}

	internal void Start ()
	{
		FindImageInChildren (transform);
	}

	/// <summary>
	/// Depth-first: the object's own Image comes before its children's. Images added to the
	/// hierarchy after Start are not tinted.
	/// </summary>
	private void FindImageInChildren(Transform trans)
	{
		tempImage = trans.GetComponent<Image> ();

		if (tempImage != null)
		{
			Images.Add (tempImage);
		}
		for (int i = 0; i < trans.childCount; i++)
		{
			FindImageInChildren (trans.GetChild (i));
		}
	}
	
	protected override void Effect (float time)
	{
		for (int i = 0; i < Images.Count; i++)
		{
			// For example, at half of Duration from black to white, each Image turns mid-grey.
			Images [i].color = From + (To - From) * time / Duration;
		}
	}
}
