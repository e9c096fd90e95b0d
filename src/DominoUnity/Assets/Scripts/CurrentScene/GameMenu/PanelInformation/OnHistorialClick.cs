/*
 * Switches the round history from its small view to its large view, and fills the small view with
 * the latest history entry. OnClick shows and loads the Large sibling, pops the small view down,
 * and deactivates the small view one second later. LoadInfoAndAnimate writes the last entry into
 * the small label and spins its wheel.
 */
using UnityEngine;
using UnityMVC;

public class OnHistorialClick : MonoBehaviour
{
    Game gam;

	void OnClick () {
        transform.parent.parent.FindChild("Large").gameObject.SetActive(true);
        GameEffects.PopUpElementWithRebound(transform.parent.parent.FindChild("Large").gameObject, Vector3.one, 0.5f);
        GameEffects.FastPopDownElementWithRebound(transform.parent.gameObject, 0.0f);
        transform.parent.parent.FindChild("Large").GetComponent<OnHistorialLoad>().LoadInformation();
        Invoke("DisableSmall", 1.0f);
    }

    public void LoadInfoAndAnimate()
    {
        gam = GameObject.Find("Main").GetComponent<Game>();
        // Entries have the form name;type(value)[tiles], so for "ABC;1(23)[5]" the type is 1 and
        // the name is "ABC". Names over 11 characters become their first 11 characters plus "...".
        int type = int.Parse(gam.GetLastDisplay().Substring(gam.GetLastDisplay().IndexOf(";") + 1, gam.GetLastDisplay().IndexOf("(") - gam.GetLastDisplay().IndexOf(";") - 1));
        string name = gam.GetLastDisplay().Substring(0, gam.GetLastDisplay().IndexOf(";"));
        if (name.Length > 11)
            name = name.Substring(0, 11) + "...";
        // A type 1 entry shows its value either as a fixed suffix for the two special constants or
        // as upper and lower tile numbers joined by "|". Type 6 puts the message before the name,
        // and every other type puts it after.
        if (type == 1)
        {
            int valor = int.Parse(gam.GetLastDisplay().Substring(gam.GetLastDisplay().IndexOf("(") + 1, gam.GetLastDisplay().IndexOf(")") - gam.GetLastDisplay().IndexOf("(") - 1));
            if (valor == Constants.BlockBusterNumber)
                transform.parent.FindChild("Label").GetComponent<UILabel>().text = name + " " + Language.Get("HD_HIST_MES" + type) + " Block B.";
            else if (valor == Constants.doubleStuntNumber)
                transform.parent.FindChild("Label").GetComponent<UILabel>().text = name + " " + Language.Get("HD_HIST_MES" + type) + " D. Stunt";
            else
                transform.parent.FindChild("Label").GetComponent<UILabel>().text = name + " " + Language.Get("HD_HIST_MES" + type) + " " + FichaSprite.GetNumArriba(valor) + "|" + FichaSprite.GetNumAbajo(valor);
        }
        else if (type == 6)
            transform.parent.FindChild("Label").GetComponent<UILabel>().text = Language.Get("HD_HIST_MES" + type) + " " + name;
        else
            transform.parent.FindChild("Label").GetComponent<UILabel>().text = name + " " + Language.Get("HD_HIST_MES" + type);

        // Static widgets are switched off so that the panel redraws the spinning wheel.
        NGUITools.FindInParents<UIPanel>(gameObject).widgetsAreStatic = false;
        GameEffects.Turn360ElementAndStop(transform.parent.FindChild("rueda").gameObject, 30, 7);
    }
    void DisableSmall()
    {
        transform.parent.gameObject.SetActive(false);
    }
}
