/*
 * Pairs an orig and dest string with two flags; physicalCopy stays true unless set after
 * construction.
 */
using UnityEngine;

public class Feature
{
	public string orig;
	public string dest;
	public bool isDirectory = false;
	public bool physicalCopy = true;

	public Feature(string orig, string dest, bool isDirectory = false)
	{
		this.orig 			= orig;
		this.dest 			= dest;
		this.isDirectory 	= isDirectory;
	}
}
