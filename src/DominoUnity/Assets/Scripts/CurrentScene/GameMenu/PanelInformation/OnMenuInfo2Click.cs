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
        Vector3 temp = EncontrarCoordenadasDeFichas(transform.GetComponent<FichaSprite>().GetNumFicha());
        Vector3 temp2 = tablero.localScale;
        tablero.localPosition = new Vector3(temp2.x * temp.x, temp2.y * temp.y, temp2.z * temp.z);
    }

    Vector3 EncontrarCoordenadasDeFichas(int ficha)
    {
        Vector3 posicion = new Vector3(0, 0, 0);
        for (int i = 0; i < containerFilas.childCount; i++)
        {
            Transform tak;
            Transform filaa = containerFilas.transform.GetChild(i);
            for (int j = 0; j < filaa.childCount; j++)
            {
                tak = filaa.GetChild(j);
                if (tak.GetComponent<FichaSprite>().GetNumFicha() == transform.GetComponent<FichaSprite>().GetNumFicha())
                {
                    posicion = new Vector3(-tak.localPosition.x, -tak.localPosition.y, tak.localPosition.z);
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
