using UnityEngine;
using UnityEngine.UI;

namespace Crystal
{
/// <summary>
/// A label in the world, shown by the Text on the same object.
/// </summary>
public class Text3d : MonoBehaviour
{
	public void Set(string text)
	{
		GetComponent<Text>().text = text;
	}
}
}
