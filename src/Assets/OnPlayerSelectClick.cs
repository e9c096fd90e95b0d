using UnityEngine;

public class OnPlayerSelectClick : MonoBehaviour {

    private GameObject player;
    private GameObject playerContainer;
    private GameObject menuContainer;

	// Use this for initialization
	void Start () {
        playerContainer = GameObject.Find("UI UserMenu/Camera/Anchor/Panel/FiltroNombre/Posicionador/Amigos/Jugadores");
        player = Resources.Load("jugador2") as GameObject;
        menuContainer = GameObject.Find("UI UserMenu/Camera/Anchor/Panel/FiltroNombre/Posicionador/Amigos");
	}

    //Añadimos al jugador seleccionado
    void OnClick()
    {
        // Adds players only while fewer than Constants.MaxNumberOfPlayers-1 are placed.
        if(playerContainer.transform.childCount < Constants.MaxNumberOfPlayers-1)
        {
            //Eliminamos la parte decimal
            int row = playerContainer.transform.childCount / 2;
            //quitamos lo entero
            int column = playerContainer.transform.childCount % 2;

            //Se coloca el jugador en el sitio correspondiente de la lista
            GameObject clone = NGUITools.AddChild(playerContainer, player);
            // Uses the same two-column grid as the delete handler. For example, with 3 players
            // already placed, the new one goes to row 1, column 1, at (20,-20).
            clone.transform.localPosition = new Vector3(-460 + column * 480, 100 - row * 120, 0);

            //Se añaden los datos del jugador
            string text = transform.FindChild("Label").GetComponent<UILabel>().text;
            // Labels are cut to 11 characters. OnTablonClick compares placed labels against names
            // cut the same way, so both limits must match.
            int j = 11;
            if (text.Length < 11)
            {
                j = text.Length;
            }
            clone.transform.FindChild("Label").GetComponent<UILabel>().text = text.Substring(0,j);
            clone.AddComponent<Player>();
            // The full, uncut name and the id are kept on the Player component. Only the label is
            // shortened.
            clone.GetComponent<Player>().SetId(transform.GetComponent<Player>().GetId());
            clone.GetComponent<Player>().SetName(transform.GetComponent<Player>().GetName());

            //Se desactiva el menú de agregar jugadores
            menuContainer.GetComponent<OnTablonClick>().SetIsShowing(false);
            //Se elimina el menú de añadir o eliminar jugadores
            GameObject.Destroy(menuContainer.transform.FindChild("Nuevo Rodaje2(Clone)").gameObject);
        }
    }
}
