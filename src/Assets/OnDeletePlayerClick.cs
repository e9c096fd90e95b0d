using UnityEngine;

public class OnDeletePlayerClick : MonoBehaviour{

    GameObject playerContainer;

    // Use this for initialization
    void Start ()
    {
        playerContainer = GameObject.Find("UI UserMenu/Camera/Anchor/Panel/FiltroNombre/Posicionador/Amigos/Jugadores");
    }

    //Al hacer click en el algún jugador de la lista, se despliega un pequeño menú
    void OnClick()
    {
        int j = 0;
        for (int i = 0; i < playerContainer.transform.childCount;i++ )
        {
            // Players are matched by label text. Destroy only takes effect at the end of the
            // frame, so the removed player is still a child here and has to be skipped by
            // comparing labels. Any other player with the same label is skipped too.
            if(!playerContainer.transform.GetChild(i).FindChild("Label").GetComponent<UILabel>().text.Equals(transform.parent.parent.FindChild("Label").GetComponent<UILabel>().text))
            {
                //Eliminamos la parte decimal
                int row = j / 2;
                //quitamos lo entero
                int column = j % 2;
                //Se recoloca el nuevo cuadro con el jugador añadido
                playerContainer.transform.GetChild(i).localPosition = new Vector3(-460 + column * 480, 100 - row * 120 , 0);
                j = j + 1;
            }
        }
        GameObject.Destroy(transform.parent.parent.gameObject);
    }
}
