/*
 * Handles the close button of a round-information panel, with two public flags choosing the
 * outcome. When isEnd is false, the panel two levels up slides off to the left, is then destroyed,
 * and the information menu is shown. When isEnd is true, the click talks to the server instead:
 * with isGameOver it reports the game end and returns to the user menu scene, otherwise it asks
 * for the players of this game to be loaded.
 */
using UnityEngine;
using System.Collections;
using Sfs2X.Entities;
using Sfs2X;
using Sfs2X.Entities.Data;

public class OnRoundInfoClose : MonoBehaviour {
		private GameObject small;
		private GameObject info;
		/// <summary>
		/// OnRoundInfoDer and OnRoundInfoIzq copy both flags into every panel they create, so the
		/// chosen outcome survives paging.
		/// </summary>
		public bool isEnd;
		public bool isGameOver;

		// Use this for initialization
		void Start () {	
				transform.FindChild ("Label").GetComponent<UILabel>().text = Language.Get("HD_HIST_TIT_SALTAR");
				small = GameObject.Find("UI GameMenu/Camera/Anchor/Pestagnas/Display").transform.FindChild("Small").gameObject;
				info = GameObject.Find("UI GameMenu/Camera/Anchor").transform.FindChild("PrefabMenuInformacion").gameObject;
		}
		
		void OnClick () {
				Hashtable hast;
				if(!isEnd)
				{

						small.SetActive(true);
						hast = new Hashtable();
						hast.Add("x", -1300);
						hast.Add("time", 1F);
						hast.Add ("islocal", true);
						// iTween calls DestroyObject on this object once the one-second slide to x
						// -1300 finishes, so the panel is removed only after it has left view.
						hast.Add("oncomplete", "DestroyObject");
						hast.Add("oncompletetarget", this.gameObject);
						iTween.MoveTo(this.transform.parent.parent.gameObject,hast);
				}
				else
				{
						if(isGameOver)
						{
								ISFSObject newLobbyData = new SFSObject();
								newLobbyData.PutInt("game",GameObject.Find("Main").GetComponent<Game>().GetId());
								newLobbyData.PutInt("endingUser",PlayerPrefs.GetInt("playId"));

								GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new Sfs2X.Requests.ExtensionRequest("gameend", newLobbyData));
								Application.LoadLevel("userMenu");
						}
						else
						{
								int idP = GameObject.Find("Main").GetComponent<Game>().GetId();

								ISFSObject newEndRoundData = new SFSObject();
								newEndRoundData.PutInt("partida", idP);

								GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new Sfs2X.Requests.ExtensionRequest("loadplayers", newEndRoundData));
						}
				}
		}

		void DestroyObject()
		{
				Object.Destroy(transform.parent.parent.gameObject);
				info.SetActive(true);
		}
}
