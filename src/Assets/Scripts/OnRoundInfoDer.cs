/*
 * Pages a round-information view forward when its arrow is clicked, replacing the panel three
 * levels above this object with a newly instantiated one. Below the player count it shows the next
 * player's round panel, entering from the right. Past the last player it shows the previous-round
 * panel if more than one round has been played, else the general panel, both entering from the
 * left. The new panel inherits the old one's isEnd and isGameOver flags, and DestroyObject removes
 * the old panel when the slide ends.
 */
using UnityEngine;
using System.Collections;

public class OnRoundInfoDer : MonoBehaviour {
		private GameObject ronda;
		private GameObject roundinfo;
		private GameObject general;
		private GameObject container;

		private GameObject go;
		private Hashtable hast;

		// Use this for initialization
		void Start () {
				ronda = (GameObject)Resources.Load("Ronda");
				general = (GameObject)Resources.Load("General");
				roundinfo = (GameObject)Resources.Load("PrevRound");
				// New panels are parented here, under the board UI's information menu; if this
				// path is missing when Start runs, the .gameObject access fails.
				container = GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorCentro/Centro").gameObject;
		}
		
		void OnClick () {
				if (transform.parent.parent.parent.GetComponent<OnRoundInfoLoad>().playerNum < GameObject.Find ("Main").GetComponent<Game> ().GetNumOfPlayers ())
				{
						transform.parent.parent.parent.name = "roundV";
						go = NGUITools.AddChild (container, ronda);
						go.name = "Ronda";
						
						go.transform.FindChild ("Fondo/Base").GetComponent<OnRoundInfoClose>().isEnd = transform.parent.parent.parent.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isEnd;
						go.transform.FindChild ("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver = transform.parent.parent.parent.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver;

						// Set before the loader is enabled so its Start sends loadroundinfo for
						// the new index; for example, playerNum 1 with 3 players gives 2.
						go.GetComponent<OnRoundInfoLoad> ().playerNum = transform.parent.parent.parent.GetComponent<OnRoundInfoLoad>().playerNum + 1;
						go.transform.localPosition = new Vector3 (1300, 0, 0);
						go.GetComponent<OnRoundInfoLoad> ().enabled = true;
						// Widgets in a static NGUI panel are not refreshed when moved, so the flag
						// is cleared for the slide.
						NGUITools.FindInParents<UIPanel>(go).widgetsAreStatic = false;

						hast = new Hashtable();
						hast.Add("x", 0);
						hast.Add("time", 1F);
						hast.Add("islocal", true);
						hast.Add("oncomplete", "DestroyObject");
						// When the new panel reaches x 0, iTween calls DestroyObject here, which
						// deletes the old panel after it has slid out.
						hast.Add("oncompletetarget", this.gameObject);
						iTween.MoveTo(go,hast);
						// Rebinding hast leaves the first table, already handed to iTween,
						// untouched.
						hast = new Hashtable();
						hast.Add("x", -1300);
						hast.Add("time", 1F);
						hast.Add ("islocal", true);
						iTween.MoveTo(transform.parent.parent.parent.gameObject, hast);
				}
				else
				{
						if (GameObject.Find("Main").GetComponent<Game>().GetRound() > 1)
						{
								transform.parent.parent.parent.name = "roundV";
								go = NGUITools.AddChild (container, roundinfo);
								go.name = "EndRonda";
								
								go.transform.FindChild ("Fondo/Base").GetComponent<OnRoundInfoClose>().isEnd = transform.parent.parent.parent.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isEnd;
								go.transform.FindChild ("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver = transform.parent.parent.parent.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver;
								
								// In round 3, for example, this sets rondaNum to 1 - 3 = -2.
								go.GetComponent<OnPrevRoundInfoLoad> ().rondaNum = 1-GameObject.Find("Main").GetComponent<Game>().GetRound();
								// This panel and the general one enter from the left while the old
								// panel leaves to the right, the reverse of the player case.
								go.transform.localPosition = new Vector3 (-1300, 0, 0);
								go.GetComponent<OnPrevRoundInfoLoad> ().enabled = true;
								NGUITools.FindInParents<UIPanel>(go).widgetsAreStatic = false;

								hast = new Hashtable();
								hast.Add("x", 0);
								hast.Add("time", 1F);
								hast.Add("islocal", true);
								hast.Add("oncomplete", "DestroyObject");
								hast.Add("oncompletetarget", this.gameObject);
								iTween.MoveTo(go,hast);
								hast = new Hashtable();
								hast.Add("x", 1300);
								hast.Add("time", 1F);
								hast.Add ("islocal", true);
								iTween.MoveTo(transform.parent.parent.parent.gameObject, hast);
						}
						else
						{
								transform.parent.parent.parent.name = "roundV";
								go = NGUITools.AddChild (container, general);
								go.name = "General";
								
								go.transform.FindChild ("Fondo/Base").GetComponent<OnRoundInfoClose>().isEnd = transform.parent.parent.parent.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isEnd;
								go.transform.FindChild ("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver = transform.parent.parent.parent.FindChild("Fondo/Base").GetComponent<OnRoundInfoClose>().isGameOver;
								
								go.transform.localPosition = new Vector3 (-1300, 0, 0);
								// No playerNum or loader is set for the general panel; the
								// instance is only activated.
								go.SetActive(true);
								NGUITools.FindInParents<UIPanel>(go).widgetsAreStatic = false;
								
								hast = new Hashtable();
								hast.Add("x", 0);
								hast.Add("time", 1F);
								hast.Add("islocal", true);
								hast.Add("oncomplete", "DestroyObject");
								hast.Add("oncompletetarget", this.gameObject);
								iTween.MoveTo(go,hast);
								hast = new Hashtable();
								hast.Add("x", 1300);
								hast.Add("time", 1F);
								hast.Add ("islocal", true);
								iTween.MoveTo(transform.parent.parent.parent.gameObject, hast);
						}
				}
		}

		void SetWidgetsToStatic()
		{
				NGUITools.FindInParents<UIPanel>(go).widgetsAreStatic = true;
		}

		void DestroyObject()
		{
				// Runs as the tween callback; destroying the old panel also destroys this arrow,
				// which is its descendant.
				Object.Destroy(transform.parent.parent.parent.gameObject);
		}
}
