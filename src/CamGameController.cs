/*
 * A MonoBehaviour whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class CamGameController : MonoBehaviour 
{
	void Start ()
	{
	}
	
	void Update () 
	{
	}
}
