/*
 * Runs the card browser and the deck editor. Each Karta registers through dodajDoBazy, and each
 * Point through dodajPunkt. Both keep their arrays ordered by a number parsed from the card code,
 * so every card has a matching slot position. Every frame, Update applies the sort toggles and
 * search filter, places the visible cards on consecutive slots, and copies the Deck totals and
 * zbudowane colours into the UI. Clicks on Karta fill zaznaczenie. twojDeck either commits that
 * selection to talia or opens and closes the deck list.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DeckBulder : MonoBehaviour
{
    public GameObject calosc;
    public Karta[] wszystkieKarty;
    public bool[] pokazKarte;

    private int[] kodyKart;

    public Vector3[] miejscaNaKarty;

    private int[] idPunktów;
    private int liczbaPunktow;
    public int liczbaKart;

    public CameraMovement kamera;

    public Karta[] zaznaczenie;
    private int ileZaznaczono;

    public Button deckPrzycisk;
    public Button wezKod;

    public Deck talia;
    public GameObject wygladDecku;

    public ElementDecku[] taliaUI;

    public TextMeshProUGUI maksymalnaAdministracja;
    public TextMeshProUGUI maksymalnyKapitał;
    public TextMeshProUGUI maksymalnaOrganizacja;
    public TextMeshProUGUI liczbaKartText;

    public Button WLewo;
    public Button WPrawo;

    public TMP_InputField searchBar;

    public Toggle Alfabet;
    public Toggle koszt;
    int previous = 0;

    void Start()
    {
        deckPrzycisk.onClick.AddListener(twojDeck);
        wezKod.onClick.AddListener(podajKod);
        WLewo.onClick.AddListener(leftMove);
        WPrawo.onClick.AddListener(rightMove);
    }

    // Update is called once per frame
    void Update()
    {
        // previous records the last sort applied. Switching on the other toggle sorts the cards
        // and switches the first one off, so only one sort stays selected.
        if (previous == 0 && Alfabet.isOn)
        {
            previous = 1;
            posortujAlfabetycznie();
            koszt.isOn = false;

        }
        else if (previous == 1 && koszt.isOn)
        {
            previous = 0;
            posortujKosztami();
            Alfabet.isOn = false;
        }

        if (searchBar.text != null)
        {
            // Matching is case-insensitive on the card's name or tekst. An empty query is
            // contained in every string, so all cards are shown.
            string query = searchBar.text.ToLower();
            for (var i = 0; i < liczbaKart; i++)
            {

                string currname = wszystkieKarty[i].name.ToLower();
                string currbio = wszystkieKarty[i].tekst.ToLower();
                if (currname.Contains(query) || currbio.Contains(query))
                {


                    pokazKarte[i] = true;
                }
                else
                {
                    pokazKarte[i] = false;
                }
            }
        }
        else
        {
            for (var i = 0; i < liczbaKart; i++)
            {

                pokazKarte[i] = true;
            }
        }


        if (calosc.activeSelf)
        {
            // Visible cards take consecutive slots in catalogue order, so hiding one moves every
            // later card up a slot. miejscaNaKarty needs at least as many entries as there are
            // visible cards.
            int pozycja = 0;
            for (int i = 0; i < liczbaKart; i++)
            {
                if (pokazKarte[i])
                {
                    wszystkieKarty[i].gameObject.transform.position = miejscaNaKarty[pozycja];
                    pozycja++;
                }
            }
            for (int i = 0; i < liczbaKart; i++)
            {
                wszystkieKarty[i].gameObject.SetActive(pokazKarte[i]);
            }
        }
        // usunZaznaczenie decrements after its reset-to-zero path, which can leave -1; this clamp
        // puts it back to 0 before the next selection grows the array.
        if (ileZaznaczono < 0)
        {
            ileZaznaczono = 0;
        }

        this.maksymalnaAdministracja.text = talia.maksymalnaAdministracja.ToString();
        this.maksymalnyKapitał.text = talia.maksymalnyKapitał.ToString();
        this.maksymalnaOrganizacja.text = talia.maksymalnaOrganizacja.ToString();
        this.liczbaKartText.text = talia.obecny.ToString();

        // usunImage is filled in by ElementDecku.Update, so a row is skipped until then. Built
        // cards show green and the rest show red. taliaUI needs at least talia.rozmiar entries.
        for (int i = 0; i < talia.rozmiar; i++)
        {
            if (taliaUI[i].usunImage)
            {
                if (talia.zbudowane[i])
                {
                    taliaUI[i].usunImage.color = new Color(0.5882353f, 1f, 0f);
                }
                else
                {
                    taliaUI[i].usunImage.color = new Color(1f, 0f, 0f);
                }
            }
        }
    }

    /// <summary>
    /// Grows the selection by one, copying the old entries and appending the card.
    /// </summary>
    public void dodajZaznaczenie(Karta karta)
    {
        Karta[] tymczasowe = zaznaczenie;
        zaznaczenie = new Karta[ileZaznaczono + 1];
        for (int i = 0; i < ileZaznaczono; i++)
        {
            zaznaczenie[i] = tymczasowe[i];
        }
        zaznaczenie[ileZaznaczono] = karta;
        ileZaznaczono++;
    }

    public void usunZaznaczenie(Karta karta)
    {
        string sprawdzany = karta.kod;
        // Keeps every entry whose kod differs from the removed card, so the new array is one
        // shorter.
        Karta[] tymczasowe = new Karta[ileZaznaczono - 1];
        int pozycja = 0;
        for (int i = 0; i < ileZaznaczono; i++)
        {
            if (!zaznaczenie[i])
            {
                zaznaczenie = new Karta[0];
                ileZaznaczono = 0;
                break;
            }
            if (zaznaczenie[i].kod != sprawdzany)
            {
                tymczasowe[pozycja] = zaznaczenie[i];
                pozycja++;
            }

        }
        zaznaczenie = tymczasowe;
        ileZaznaczono--;
    }
    public void twojDeck()
    {
        int rozmiar = ileZaznaczono;
        // With a selection and free space, the selection is added to the deck, and dodajKarte
        // skips duplicates or cards that no longer fit. Otherwise any selection is dropped and the
        // deck list is opened or closed.
        if (ileZaznaczono > 0 && talia.obecny < talia.rozmiar)
        {
            for (int i = 0; i < rozmiar; i++)
            {
                talia.dodajKarte(zaznaczenie[i]);
            }
            // Always removes entry 0 because usunZaznaczenie shrinks and shifts the array each
            // call, so both loops count against the copied rozmiar.
            for (int i = 0; i < rozmiar; i++)
            {
                zaznaczenie[0].ja.color = new Color(1f, 1f, 1f);
                zaznaczenie[0].zaznaczona = false;
                usunZaznaczenie(zaznaczenie[0]);
            }

        }
        else
        {
            for (int i = 0; i < rozmiar; i++)
            {
                zaznaczenie[0].ja.color = new Color(1f, 1f, 1f);
                zaznaczenie[0].zaznaczona = false;
                usunZaznaczenie(zaznaczenie[0]);
            }
            if (!wygladDecku.gameObject.activeSelf)
            {
                wygladDecku.gameObject.SetActive(true);
                for (int i = 0; i < talia.rozmiar; i++)
                {
                    if (talia.zawartosc[i] == null)
                    {
                        break;
                    }
                    taliaUI[i].mojNr = i;
                    taliaUI[i].nazwaKarty.text = talia.zawartosc[i].gameObject.name;
                    // Shows the cost as Administracja/Kapitał/Organizacja/Intryga, for example
                    // 2/1/0/1.
                    taliaUI[i].kosztKarty.text = talia.zawartosc[i].Administracja + "/" + talia.zawartosc[i].Kapitał + "/" + talia.zawartosc[i].Organizacja + "/" + talia.zawartosc[i].Intryga;
                    taliaUI[i].gameObject.SetActive(true);
                }
            }
            else
            {
                wygladDecku.gameObject.SetActive(false);
                for (int i = 0; i < talia.rozmiar; i++)
                {
                    taliaUI[i].gameObject.SetActive(false);
                }
            }
            talia.policzPomoce();
        }

    }

    public void usunElement(int numer)
    {
        // Karta ignores clicks while the deck list is open, so the selection is empty here. Each
        // twojDeck call therefore toggles the list: the first hides every row, and the second
        // rebuilds the rows from the deck as it stands after the removal.
        talia.usunKarte(talia.zawartosc[numer]);
        twojDeck();
        twojDeck();
    }

    public void podajKod()
    {
        GUIUtility.systemCopyBuffer = talia.kodDecku();
    }

    public void dodajDoBazy(Karta karta)
    {
        // The visibility flags are rebuilt for the new count, and Update overwrites them on the
        // next frame anyway.
        this.pokazKarte = new bool[this.liczbaKart + 1];
        for (int i = 0; i < this.liczbaKart + 1; i++)
        {
            pokazKarte[i] = true;
        }

        float id = 0;
        // The numeric id is 100 when the code starts with T, plus the characters after the first
        // read as decimal digits. Example: "T05" gives 100 + 0·10 + 5 = 105, and "K12" gives 12.
        if (karta.kod[0] == 'T')
        {
            id += 100;
        }
        for (int i = 1; i < karta.kod.Length; i++)
        {
            float mnoznik = karta.kod.Length - i - 1;
            int cyfra = karta.kod[i];
            cyfra -= 48;
            id += Mathf.Pow(10, mnoznik) * cyfra;
        }

        int[] kody = kodyKart;
        Karta[] tymczasowa = wszystkieKarty;
        int pozycja = 0;
        bool dodano = false;
        wszystkieKarty = new Karta[liczbaKart + 1];
        kodyKart = new int[liczbaKart + 1];

        for (int i = 0; i < liczbaKart; i++)
        {
            // The new card goes in before the first code greater than its own, so kodyKart stays
            // ascending, as with [3, 105] plus 12 giving [3, 12, 105]. Equal codes go after the
            // existing entry. When no larger code exists, including the first call when liczbaKart
            // is 0, the card is appended.
            if (!dodano && kody[i] > id)
            {
                wszystkieKarty[pozycja] = karta;
                kodyKart[pozycja] = (int)id;
                pozycja++;
                dodano = true;
            }

            wszystkieKarty[pozycja] = tymczasowa[i];
            kodyKart[pozycja] = kody[i];
            pozycja++;

        }

        if (!dodano)
        {
            wszystkieKarty[liczbaKart] = karta;
            kodyKart[liczbaKart] = (int)id;
        }

        liczbaKart++;

    }


    public void leftMove()
    {
        kamera.transform.position =
                        new Vector3(kamera.transform.position.x - kamera.odlegloscRuchu, kamera.transform.position.y, -10);
    }

    public void rightMove()

    {
        kamera.transform.position =
                        new Vector3(kamera.transform.position.x + kamera.odlegloscRuchu, kamera.transform.position.y, -10);
    }

    /// <summary>
    /// Inserts the slot position in ascending order of nr, the same code number that dodajDoBazy
    /// uses. The k-th slot therefore lines up with the k-th card in code order. The position is
    /// copied at registration time.
    /// </summary>
    public void dodajPunkt(Point punkt)
    {
        Vector3[] tymczasowa = miejscaNaKarty;
        int[] numery = idPunktów;

        miejscaNaKarty = new Vector3[liczbaPunktow + 1];
        idPunktów = new int[liczbaPunktow + 1];

        int pozycja = 0;
        bool dodano = false;

        for (int i = 0; i < liczbaPunktow; i++)
        {
            if (!dodano && numery[i] > punkt.nr)
            {
                miejscaNaKarty[pozycja] = punkt.transform.position;
                idPunktów[pozycja] = (int)punkt.nr;
                pozycja++;
                dodano = true;
            }

            miejscaNaKarty[pozycja] = tymczasowa[i];
            idPunktów[pozycja] = numery[i];
            pozycja++;

        }

        if (!dodano)
        {
            miejscaNaKarty[liczbaPunktow] = punkt.transform.position;
            idPunktów[liczbaPunktow] = (int)punkt.nr;
        }

        liczbaPunktow++;
    }

    public void posortujAlfabetycznie()
    {
        // Array.Sort does not keep the order of equal keys, so cards with the same name or cost
        // may change places between sorts.
        Array.Sort(wszystkieKarty, (x, y) =>
        {
            return x.name.CompareTo(y.name);
        });
    }

    public void posortujKosztami()
    {
        Array.Sort(wszystkieKarty, (x, y) =>
        {
            return x.lacznyKoszt.CompareTo(y.lacznyKoszt);
        });
    }
}
