/*
 * Builds the rows of the large history view from the game's display entries. LoadInformation shows
 * the current round, from index getRoundFirstDisplay() to the end of GetWholeDisplay(), and
 * LoadWholeInformation shows the entries before that index. Both clear the old rows, title the
 * view with the round number, and add one InfoElement row per entry, parsing each entry string for
 * name, type, tile value and tile count. The two methods differ only in range, row offset and
 * which types get the ∆ icon.
 */
using UnityEngine;
using UnityMVC;

public class OnHistorialLoad : MonoBehaviour
{
    GameObject infoElement;
    Game gam;

    public void LoadInformation()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed while this loop
        // runs and every old row is removed. Until then, the new rows exist alongside the old
        // ones.
        if (transform.FindChild("Datos/Info").childCount > 0)
        {
            for (int i = 0; i < transform.FindChild("Datos/Info").childCount; i++)
            {
                Destroy(transform.FindChild("Datos/Info").GetChild(i).gameObject);
            }
        }

        gam = GameObject.Find("Main").GetComponent<Game>();
        transform.FindChild("Cabeceras/Label").GetComponent<UILabel>().text = Language.Get("HD_HIST_TIT_UP") + " " + gam.GetRound();

        infoElement = (GameObject)Resources.Load("InfoElement");
        // Rows start at y 545 and step down 60 each, counted from the round's first entry: if the
        // first entry is 4, entry 6 sits at 545 - 60*2 = 425.
        for (int i = gam.getRoundFirstDisplay(); i < gam.GetWholeDisplay().Length; i++)
        {
            GameObject go = NGUITools.AddChild(transform.FindChild("Datos/Info").gameObject, infoElement);
            go.transform.localPosition = new Vector3(0.0f, 545 - 60 * (i - gam.getRoundFirstDisplay()), 0);
            // Rows at odd indexes lose their background, which stripes the list. Parity follows
            // the absolute index, so a round that starts at an odd index begins with a row that
            // has no background.
            if ((i % 2) == 1) {
                Destroy(go.transform.FindChild("fondo").gameObject);
            }
            // The entry layout is name;type(value)[tiles], so "ABC;1(23)[5]" gives type 1, name
            // "ABC", value 23 and the tiles label "RT.5". A name longer than 11 characters, such
            // as "ABCDEFGHIJKL", becomes "ABCDEFGHIJK...".
            int type = int.Parse(gam.GetDisplayByNum(i).Substring(gam.GetDisplayByNum(i).IndexOf(";") + 1, gam.GetDisplayByNum(i).IndexOf("(") - gam.GetDisplayByNum(i).IndexOf(";") - 1));
            string name = gam.GetDisplayByNum(i).Substring(0, gam.GetDisplayByNum(i).IndexOf(";"));
            if (name.Length > 11)
                name = name.Substring(0, 11) + "...";
            // For type 1, the value is shown as two tile numbers unless it equals one of the two
            // special constants, which show fixed text instead. Type 6 puts the message before the
            // name, and all other types put it after.
            if (type == 1)
            {
                int valor = int.Parse(gam.GetDisplayByNum(i).Substring(gam.GetDisplayByNum(i).IndexOf("(") + 1, gam.GetDisplayByNum(i).IndexOf(")") - gam.GetDisplayByNum(i).IndexOf("(") - 1));
                if (valor == Constants.BlockBusterNumber)
                    go.transform.FindChild("Texto").GetComponent<UILabel>().text = name + " " + Language.Get("HD_HIST_MES" + type) + " Block B.";
                else if (valor == Constants.doubleStuntNumber)
                    go.transform.FindChild("Texto").GetComponent<UILabel>().text = name + " " + Language.Get("HD_HIST_MES" + type) + " D. Stunt";
                else
                    go.transform.FindChild("Texto").GetComponent<UILabel>().text = name + " " + Language.Get("HD_HIST_MES" + type) + " " + FichaSprite.GetNumArriba(valor) + "|" + FichaSprite.GetNumAbajo(valor);
            }
            else if (type == 6)
                go.transform.FindChild("Texto").GetComponent<UILabel>().text = Language.Get("HD_HIST_MES" + type) + " " + name;
            else
                go.transform.FindChild("Texto").GetComponent<UILabel>().text = name + " " + Language.Get("HD_HIST_MES" + type);
            go.transform.FindChild("Tiles").GetComponent<UILabel>().text = "RT." + gam.GetDisplayByNum(i).Substring(gam.GetDisplayByNum(i).IndexOf("[") + 1, gam.GetDisplayByNum(i).IndexOf("]") - gam.GetDisplayByNum(i).IndexOf("[") - 1);
            // Type 7 rows get the Ω icon and red text; type 6 rows get ∆; all other types get no
            // icon.
            if (type == 7)
            {
                go.transform.FindChild("Icono").GetComponent<UILabel>().text = "Ω";
                go.transform.FindChild("Texto").GetComponent<UILabel>().color = Color.red;
                go.transform.FindChild("Tiles").GetComponent<UILabel>().color = Color.red;
                go.transform.FindChild("Icono").GetComponent<UILabel>().color = Color.red;
            }
            else if (type == 6)
                go.transform.FindChild("Icono").GetComponent<UILabel>().text = "∆";
            else
                go.transform.FindChild("Icono").GetComponent<UILabel>().text = string.Empty;
        }
    }
    public void LoadWholeInformation()
    {
        if (transform.FindChild("Datos/Info").childCount > 0)
        {
            for (int i = 0; i < transform.FindChild("Datos/Info").childCount; i++)
            {
                Destroy(transform.FindChild("Datos/Info").GetChild(i).gameObject);
            }
        }

        gam = GameObject.Find("Main").GetComponent<Game>();
        transform.FindChild("Cabeceras/Label").GetComponent<UILabel>().text = Language.Get("HD_HIST_TIT_UP") + " " + gam.GetRound();

        infoElement = (GameObject)Resources.Load("InfoElement");
        // Earlier rounds run from entry 0 up to, but not including, the current round's first
        // entry, placed from y 545 by absolute index. If the round starts at entry 0, the list
        // stays empty.
        for (int i = 0; i < gam.getRoundFirstDisplay(); i++)
        {
            GameObject go = NGUITools.AddChild(transform.FindChild("Datos/Info").gameObject, infoElement);
            go.transform.localPosition = new Vector3(0.0f, 545 - 60 * (i), 0);
            if ((i % 2) == 1)
            {
                Destroy(go.transform.FindChild("fondo").gameObject);
            }
            int type = int.Parse(gam.GetDisplayByNum(i).Substring(gam.GetDisplayByNum(i).IndexOf(";") + 1, gam.GetDisplayByNum(i).IndexOf("(") - gam.GetDisplayByNum(i).IndexOf(";") - 1));
            string name = gam.GetDisplayByNum(i).Substring(0, gam.GetDisplayByNum(i).IndexOf(";"));
            if (name.Length > 11)
                name = name.Substring(0, 11) + "...";
            if (type == 1)
            {
                int valor = int.Parse(gam.GetDisplayByNum(i).Substring(gam.GetDisplayByNum(i).IndexOf("(") + 1, gam.GetDisplayByNum(i).IndexOf(")") - gam.GetDisplayByNum(i).IndexOf("(") - 1));
                if (valor == Constants.BlockBusterNumber)
                    go.transform.FindChild("Texto").GetComponent<UILabel>().text = name + " " + Language.Get("HD_HIST_MES" + type) + " Block B.";
                else if(valor == Constants.doubleStuntNumber)
                    go.transform.FindChild("Texto").GetComponent<UILabel>().text = name + " " + Language.Get("HD_HIST_MES" + type) + " D. Stunt";
                else
                    go.transform.FindChild("Texto").GetComponent<UILabel>().text = name + " " + Language.Get("HD_HIST_MES" + type) + " " + FichaSprite.GetNumArriba(valor) + "|" + FichaSprite.GetNumAbajo(valor);
            }
            else if (type == 6)
                go.transform.FindChild("Texto").GetComponent<UILabel>().text = Language.Get("HD_HIST_MES" + type) + " " + name;
            else
                go.transform.FindChild("Texto").GetComponent<UILabel>().text = name + " " + Language.Get("HD_HIST_MES" + type);
            go.transform.FindChild("Tiles").GetComponent<UILabel>().text = "RT." + gam.GetDisplayByNum(i).Substring(gam.GetDisplayByNum(i).IndexOf("[") + 1, gam.GetDisplayByNum(i).IndexOf("]") - gam.GetDisplayByNum(i).IndexOf("[") - 1);
            // Unlike in LoadInformation, type 1 rows here also get the ∆ icon.
            if (type == 7)
            {
                go.transform.FindChild("Icono").GetComponent<UILabel>().text = "Ω";
                go.transform.FindChild("Texto").GetComponent<UILabel>().color = Color.red;
                go.transform.FindChild("Tiles").GetComponent<UILabel>().color = Color.red;
                go.transform.FindChild("Icono").GetComponent<UILabel>().color = Color.red;
            }
            else if (type == 1 || type == 6)
                go.transform.FindChild("Icono").GetComponent<UILabel>().text = "∆";
            else
                go.transform.FindChild("Icono").GetComponent<UILabel>().text = string.Empty;
        }
    }
}
