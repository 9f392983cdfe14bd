/*
 * Reactivates every listed object on each GUI pass, so none stays disabled.
 */
using UnityEngine;

public class pressOnShopAndBuy : MonoBehaviour 
{
	public GameObject[] objects;
	void OnGUI()
	{
		foreach (GameObject o in objects) 
		{		
			if (!o.activeSelf)
				o.SetActive (true);
		}
	}
}
