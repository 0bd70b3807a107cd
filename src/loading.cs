/*
 * Holds a static acefight flag, which Main sets when a second argument is given.
 */
using UnityEngine;
public class loading : MonoBehaviour {
	public static bool acefight;
}
