// Stand-in for NGUI, the UI toolkit that the scripts draw with, not NGUI itself: labels and sprites keep
// their text and fill, NGUITools adds and removes children, UICamera sends OnClick to the object under the
// pointer, and UIButtonMessage forwards a click to a method of its target by name. Nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UISprite : MonoBehaviour
{
	public float fillAmount = 1f;
}

public static class NGUITools
{
	// An active copy of the prefab under parent, at the prefab's own place within it.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject child = Engine.Clone(prefab, parent.transform);
		child.name = prefab.name;
		child.SetActive(true);
		return child;
	}

	public static void Destroy(Object obj)
	{
		Object.Destroy(obj);
	}
}

// On the UI camera: a click on an object with an enabled collider sends it OnClick.
public class UICamera : MonoBehaviour
{
	void Update()
	{
		RaycastHit hit;
		if (Input.GetMouseButtonUp(0) && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, 1000f))
		{
			hit.collider.gameObject.SendMessage("OnClick");
		}
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		target.SendMessage(functionName);
	}
}
