/*
 * Sends a pass move for the local player, either from a click or from ForceSkip. The move type
 * becomes the blockbuster pass when a blockbuster is open, and in that case mandatory board rows
 * are first released through CloseBlockBusterLine. After resetting the double count and
 * blockbuster state, it saves the move on the server, clears the drawn flag, switches the first
 * menu button and redraws tile availability.
 */
using UnityEngine;
using Sfs2X.Entities;
using Sfs2X;
using Sfs2X.Entities.Data;

public class OnSkipClick : MonoBehaviour {

		void Start () {
				transform.FindChild ("Label").GetComponent<UILabel> ().text = Language.Get ("HD_GAME_PASAR");
		}
		
		void OnClick () {
				Game g = GameObject.Find("Main").GetComponent<Game>();
				int idP = g.GetId();
				int typeM = (int)Constants.SkipType.pass;
				
				// This check must come before setBlockBusterOpen(false) below, and
				// CloseBlockBusterLine must run before SetDoubleCount(0) because it reads the old
				// count.
				if (g.isBlockBusterOpen ()) 
				{
						typeM = (int)Constants.SkipType.bbpass;
						CloseBlockBusterLine();
				}

				g.SetDoubleCount(0);

				g.setBlockBusterOpen(false);
				
				ISFSObject newMovementData = new SFSObject();
				newMovementData.PutInt("partida", idP);
				newMovementData.PutInt("usuario", PlayerPrefs.GetInt("playId"));
				newMovementData.PutInt("tipo", typeM);
				// ficha and fila are sent as 0 for both pass types.
				newMovementData.PutInt("ficha", 0);
				newMovementData.PutInt("fila", 0);
				newMovementData.PutUtfString("message",Language.Get("HD_PUSH_MOV_MES"));
				newMovementData.PutUtfString("title",Language.Get("HD_PUSH_MOV_TITL"));
				newMovementData.PutUtfString("subtitle",Language.Get("HD_PUSH_MOV_SUB"));
				
				GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new Sfs2X.Requests.ExtensionRequest("savemov", newMovementData));
				g.setDrawed(false);

				GameObject.Find("UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton").GetComponent<ButtonManager>().ChangeButton(3);

				GameObject.Find("Main").GetComponent<TilesDrawer> ().RedrawDisponibility ();
		}

		/// <summary>
		/// Public, and identical to OnClick step for step; a change to one must be copied to the
		/// other.
		/// </summary>
		public void ForceSkip()
		{
				Game g = GameObject.Find("Main").GetComponent<Game>();
				int idP = g.GetId();
				int typeM = (int)Constants.SkipType.pass;
				
				if (g.isBlockBusterOpen ()) 
				{
						typeM = (int)Constants.SkipType.bbpass;
						CloseBlockBusterLine();
				}
				
				g.SetDoubleCount(0);
				
				g.setBlockBusterOpen(false);
				
				ISFSObject newMovementData = new SFSObject();
				newMovementData.PutInt("partida", idP);
				newMovementData.PutInt("usuario", PlayerPrefs.GetInt("playId"));
				newMovementData.PutInt("tipo", typeM);
				newMovementData.PutInt("ficha", 0);
				newMovementData.PutInt("fila", 0);
				newMovementData.PutUtfString("message",Language.Get("HD_PUSH_MOV_MES"));
				newMovementData.PutUtfString("title",Language.Get("HD_PUSH_MOV_TITL"));
				newMovementData.PutUtfString("subtitle",Language.Get("HD_PUSH_MOV_SUB"));
				
				GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new Sfs2X.Requests.ExtensionRequest("savemov", newMovementData));
				g.setDrawed(false);
				
				GameObject.Find("UI GameMenu/Camera/Anchor/Pestagnas/Pestagna_inferior/1stButton").GetComponent<ButtonManager>().ChangeButton(3);
				
				GameObject.Find("Main").GetComponent<TilesDrawer> ().RedrawDisponibility ();
		}

		/// <summary>
		/// Walks every row under the board's ContainerFilas, and each row needs a Fila component. A
		/// mandatory row keeps its flag if the double count is nonzero, but the count is then
		/// reset, so later mandatory rows are cleared. For example, with a count of 2 and two
		/// mandatory rows, the first row stays mandatory and the second does not.
		/// </summary>
		public void CloseBlockBusterLine()
		{
				Transform fila = GameObject.Find (Constants.TABLERO + "/ContainerFilas").transform;
				Game g = GameObject.Find ("Main").GetComponent<Game> ();
				
				for (int i = 0; i < fila.childCount; i++) 
				{
						if(fila.GetChild(i).GetComponent<Fila>().mandatory)
						{
							if(g.GetDoubleCount() == 0)
							{
								fila.GetChild(i).GetComponent<Fila>().mandatory = false;
							}
							else
							{
									g.SetDoubleCount(0);
							}
						}
				}
		}
} 
