/*
 * Moves the board so that the tile shown on this button comes to the centre. On click it frees the
 * panel's widgets to move, searches every row under ContainerFilas for the tile with the same
 * number, and places the board at that tile's negated position scaled by the board's scale.
 * ResetPanel makes the widgets static again.
 */
using UnityEngine;
using UnityMVC;

public class OnMenuInfo2Click : MonoBehaviour
{
    Transform tablero;
    Transform containerFilas;
    GameObject general;
    GameObject ronda;
    GameObject derecha;
    GameObject izquierda;
    UIPanel panel;

    // Use this for initialization
    void Start()
    {
        panel = NGUITools.FindInParents<UIPanel>(gameObject);
        derecha = UnityEngine.GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorDerecha/Derecha");
        izquierda = UnityEngine.GameObject.Find("UI Board/Camera/Anchor/PanelNotifications/PrefabMenuInformacion/PosicionadorIzquierda/Izquierda");
        tablero = UnityEngine.GameObject.Find(Constants.TABLERO).transform;
        containerFilas = UnityEngine.GameObject.Find("UI Board/Camera/Anchor/ContenedorTablero/Tablero/ContainerFilas").transform;
    }

    void OnClick()
    {        
        panel.widgetsAreStatic = false;
        // With a board scale of 2 and the tile at (100, -50, 0), the board moves to (-200, 100,
        // 0); z keeps the tile's sign and is not negated.
        Vector3 posicionFicha = EncontrarCoordenadasDeFichas(transform.GetComponent<FichaSprite>().GetNumFicha());
        Vector3 escala = tablero.localScale;
        tablero.localPosition = new Vector3(escala.x * posicionFicha.x, escala.y * posicionFicha.y, escala.z * posicionFicha.z);
    }

    Vector3 EncontrarCoordenadasDeFichas(int ficha)
    {
        Vector3 posicion = new Vector3(0, 0, 0);
        for (int i = 0; i < containerFilas.childCount; i++)
        {
            Transform fichaEnFila;
            Transform fila = containerFilas.transform.GetChild(i);
            for (int j = 0; j < fila.childCount; j++)
            {
                fichaEnFila = fila.GetChild(j);
                // The search does not stop at a match, so the last matching tile wins. With no
                // match the result is the zero vector, which moves the board to its parent's
                // origin.
                if (fichaEnFila.GetComponent<FichaSprite>().GetNumFicha() == transform.GetComponent<FichaSprite>().GetNumFicha())
                {
                    posicion = new Vector3(-fichaEnFila.localPosition.x, -fichaEnFila.localPosition.y, fichaEnFila.localPosition.z);
                }
            }
        }
        return posicion;
    }

    public void ResetPanel()
    {
        panel.widgetsAreStatic = true;
    }
}
