/*
 * Destroys its own object lifetime seconds after Awake runs.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{
	public float lifetime;
		
	void Awake ()
	{
		Destroy(gameObject,lifetime);
	}
}
