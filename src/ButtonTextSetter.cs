/*
 * Copies the GameObject's name into its first child Text whenever the editor validates this
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonTextSetter : MonoBehaviour
{
	public bool apply = false;

	private void OnValidate()
	{
		GetComponentInChildren<Text>().text = gameObject.name;
	}
}
