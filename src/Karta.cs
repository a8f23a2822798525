/*
 * Holds one card's code, text, costs and stats. In Start it computes the cost total used for
 * sorting and registers itself in the DeckBulder catalogue.
 */
using UnityEngine;

public class Karta : MonoBehaviour
{
    public string kod;
    public SpriteRenderer ja;
    public Karta mojaKarta;
    public string tekst;
    public int Administracja;
    public int Kapitał;
    public int Organizacja;
    public int Intryga;
    public int lacznyKoszt;
    public int Siła;
    public int Wytrzymałość;
    public DeckBulder budownik;
    public bool zaznaczona;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        budownik = GameObject.FindFirstObjectByType<DeckBulder>();
        // lacznyKoszt exists only after Start, so sorting by cost relies on every card having
        // started.
        lacznyKoszt = Administracja + Kapitał + Organizacja + Intryga;
        budownik.dodajDoBazy(mojaKarta);
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnMouseDown()
    {
        // Clicks are ignored while the deck list is open. Otherwise each click toggles the pink
        // tint and adds the card to, or removes it from, the selection.
        if (!budownik.wygladDecku.activeSelf)
        {
            if (!zaznaczona)
            {
                ja.color = new Color(1f, 0.67f, 0.67f);
                zaznaczona = true;
                budownik.dodajZaznaczenie(this.gameObject.GetComponent<Karta>());
            }
            else
            {
                ja.color = new Color(1f, 1f, 1f);
                zaznaczona = false;
                budownik.usunZaznaczenie(this.gameObject.GetComponent<Karta>());
            }
        }
    }
}
