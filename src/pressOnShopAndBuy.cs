using UnityEngine;

public class pressOnShopAndBuy : MonoBehaviour 
{
	public GameObject[] objects;
	void OnGUI()
	{
		// Runs on every GUI event, so deactivated objects are re-enabled.
		foreach (GameObject o in objects) 
		{		
			bool active = true;
			if (active != o.activeSelf)
				o.SetActive (active);
		}
	}
}
