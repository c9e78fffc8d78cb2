/*
 * Declares an empty class v with only a public parameterless constructor.
 */
using UnityEngine;

class v {
	
	public v(){}
}
