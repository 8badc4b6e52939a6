/*
 * Deactivates the object it is attached to at Start whenever BallMovement.firstGameEver is false.
 */
using UnityEngine;

public class FAQSetActive : MonoBehaviour 
{
	void Start()
	{
		if (!BallMovement.firstGameEver)
		{
			gameObject.SetActive(false);
		}
	}
}
