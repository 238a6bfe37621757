/*
 * Tags a boundary object with the index of the map it belongs to.
 */
using UnityEngine;

public class Boundary : MonoBehaviour {

	public int mapIndex;
}
