/*
 * Empty component with no-op Start and Update methods.
 */
using UnityEngine;

public class ParseTest : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
