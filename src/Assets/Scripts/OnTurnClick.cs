/*
 * Turns a tile by half a turn when its button is clicked: the button spins, the tile sprite
 * rotates 180 degrees and Main's turned-tile flag is toggled. Clicks are ignored until the delayed
 * second tween completes and calls ResetPanel, which restores the tile's collider, the static
 * panel and the button.
 */
using UnityEngine;

public class OnTurnClick : MonoBehaviour {
	
	private Transform containerFilas;
	private Transform derecha;
	private bool enabledButton = true;
		
	// Use this for initialization
	void Start () {
		containerFilas = GameObject.Find("UI Board/Camera/Anchor/ContenedorTablero/Tablero/ContainerFilas").transform;
	}
	
	void OnClick() {
			
		if(enabledButton) {
			enabledButton = false;
			
			// The tile is the button's grandparent. Its collider stays off until ResetPanel so the
			// tile takes no input while it turns.
			Transform ficha = transform.parent.parent;
			ficha.GetComponent<BoxCollider>().enabled = false;
			
			iTween.RotateBy(gameObject, iTween.Hash("z", 360, "speed", 60f, "islocal", true));
			// After a 2 second delay this tween completes and messages ResetPanel on this object,
			// which is the only place enabledButton is set back to true.
			iTween.RotateBy(gameObject, iTween.Hash("z", 0, "time", 0.2f, "islocal", true, "delay", 2f,
				"oncomplete","ResetPanel", "oncompletetarget", this.gameObject));
			
			UIPanel panel = NGUITools.FindInParents<UIPanel>(ficha.gameObject);
			panel.widgetsAreStatic = false;
			ficha.GetComponent<FichaSprite>().RotaFichaEnGrados(180);
	
			if(GameObject.Find("Main").GetComponent<Main>().GetTurnedTile()) {
				GameObject.Find("Main").GetComponent<Main>().SetTurnedTile(false);
			} else {
				GameObject.Find("Main").GetComponent<Main>().SetTurnedTile(true);
			}
			
			NGUITools.MarkParentAsChanged(ficha.gameObject);
			// The alpha changes and then returns to 1, so the final value is unchanged.
			panel.alpha = 0.99f;
			panel.alpha = 1f;
		}
	}
	
	private void ResetPanel() {
		Transform ficha = transform.parent.parent;
		UIPanel panel = NGUITools.FindInParents<UIPanel>(ficha.gameObject);
		panel.widgetsAreStatic = true;
		enabledButton = true;
		ficha.GetComponent<BoxCollider>().enabled = true;
	}
}
