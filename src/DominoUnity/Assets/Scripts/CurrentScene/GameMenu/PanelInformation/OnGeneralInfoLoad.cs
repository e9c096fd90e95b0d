/*
 * When started, asks the SmartFox server for round information on the current game, then fills the
 * name and score labels through SetPlayersInfo.
 */
using UnityEngine;
using Sfs2X.Entities.Data;
using UnityMVC;

public class OnGeneralInfoLoad : MonoBehaviour
{
    void Start()
    {
        ISFSObject dataObj = new SFSObject();
        dataObj.PutInt("player", GameObject.Find("Main").GetComponent<Game>().getPlayerId(1));
        dataObj.PutInt("game", GameObject.Find("Main").GetComponent<Game>().GetId());
        GameObject.Find("SFSConnection").GetComponent<SmartFoxConnection>().getSmartFox().Send(new Sfs2X.Requests.ExtensionRequest("loadroundinfo", dataObj));
    }

    public void SetPlayersInfo(string[] names, int[] puntos)
    {
        // Entry i goes to labels Nombre(i+1) and Puntos(i+1). Names longer than 11 characters are
        // cut to 11 with no ellipsis, and puntos must have at least as many entries as names.
        for (int i = 0; i < names.Length; i++)
        {
            string name = names[i];
            int size = 11;
            if (name.Length < 11)
                size = name.Length;
            transform.FindChild("Datos/ListaNombres/Nombre" + (i + 1)).GetComponent<UILabel>().text = name.Substring(0, size);
            transform.FindChild("Datos/ListaPuntos/Puntos" + (i + 1)).GetComponent<UILabel>().text = puntos[i] + "";
        }
    }
}
