using UnityEngine;

//Da a todos los widgets de la ficha el alpha indicado, como lo haria un panel (0.3 en las fichas transparentes).
public class PanelAlphaSimulator : MonoBehaviour {

	public float alpha = 1f;

	void Update () {
		foreach(UIWidget widget in GetComponentsInChildren<UIWidget>())
		{
			if(widget.color.a != alpha)
			{
				Color c = widget.color;
				c.a = alpha;
				widget.color = c;
			}
		}
	}
}
