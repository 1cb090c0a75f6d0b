/*
 * Runs in edit mode as well because of the attribute; its Update body is empty.
 */
using UnityEngine;


[ExecuteInEditMode]
public class CheckForStandardAssets : MonoBehaviour
{
	void Update()
	{
		
	}
}
