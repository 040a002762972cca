/*
 * Component that only holds one public GameObject reference, named Baloon.
 */
using UnityEngine;

public class ComixPage : MonoBehaviour
{
	public GameObject Baloon;
}
