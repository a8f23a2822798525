/*
 * Holds the player's deck and works out which of its cards can be built. dodajKarte and usunKarte
 * both re-sort the slots by lacznyKoszt and then call policzPomoce. policzPomoce recomputes the
 * zbudowane flags and the three maksymalna totals that DeckBulder shows each frame. kodDecku
 * writes the deck as text, and StartScreen.pelnaZgoda reads that text back through dodajKarte.
 */
using UnityEngine;

/// <summary>
/// Fixed-capacity deck of rozmiar slots; filled cards are kept contiguous from index 0, with nulls
/// only after them; obecny counts them, raised by dodajKarte and lowered by usunKarte.
/// </summary>
public class Deck : MonoBehaviour
{
    public int rozmiar;
    public int obecny;
    public Karta[] zawartosc;
    public string drogaDoWladzy;
    public int liczbaInwestycji;
    public int maxOrg;
    public int maxAdmin;
    public int maksymalnaAdministracja;
    public int maksymalnyKapitał;
    public int maksymalnaOrganizacja;

    public bool[] zbudowane;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        // Both arrays are allocated here with rozmiar slots, which discards any inspector content.
        // zbudowane[i] always refers to the card in zawartosc[i].
        zawartosc = new Karta[rozmiar];
        zbudowane = new bool[rozmiar];
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Builds affordable cards pass by pass from base totals of 1/1/0, raising the totals with each
    /// built card. Example: the card at index 0 needs Administracja 2, and the card at index 1
    /// costs 1/1/0 with Wytrzymałość 2. Pass one builds only index 1, so maxAdmin becomes 2 and
    /// liczbaInwestycji becomes 2. The check then finds index 0 affordable but unbuilt, and pass
    /// two builds it.
    /// </summary>
    public void policzPomoce()
    {
        liczbaInwestycji = 1;
        maxOrg = 0;
        maxAdmin = 1;


        bool jestTakiSam;
        for (int i = 0; i < obecny; i++)
        {
            zbudowane[i] = false;
        }



        do
        {
            for (int i = 0; i < obecny; i++)
            {
                if (zawartosc[i] != null && !zbudowane[i])
                {
                    if (zawartosc[i].Wytrzymałość > 0 || zawartosc[i].Siła > 0)
                    {
                        if (czyMoge(zawartosc[i]))
                        {
                            zbudowane[i] = true;
                            if (zawartosc[i].Wytrzymałość > 0)
                            {
                                liczbaInwestycji++;
                                // Each built card with Wytrzymałość above 0 adds one investment,
                                // up to a cap of 5.
                                if (liczbaInwestycji > 5)
                                {
                                    liczbaInwestycji = 5;
                                }
                            }
                            if (zawartosc[i].Siła > maxOrg)
                            {
                                maxOrg = zawartosc[i].Siła;
                            }
                            if (zawartosc[i].Wytrzymałość > maxAdmin)
                            {
                                maxAdmin = zawartosc[i].Wytrzymałość;
                            }

                        }
                    }
                    else if (zawartosc[i].Wytrzymałość == 0 && zawartosc[i].Siła == 0 && czyMoge(zawartosc[i]))
                    {
                        zbudowane[i] = true;
                    }

                }
            }



            maksymalnaAdministracja = maxAdmin;
            maksymalnyKapitał = liczbaInwestycji;
            maksymalnaOrganizacja = maxOrg;
            jestTakiSam = false;
            // A later card in a pass can unlock an earlier one, so this scan looks for any
            // affordable card still unbuilt and, if it finds one, the whole pass runs again.
            for (int i = 0; i < obecny; i++)
            {
                if (zawartosc[i] != null)
                {
                    if (czyMoge(zawartosc[i]))
                    {
                        if (!zbudowane[i])
                        {
                            jestTakiSam = true;
                        }
                    }
                }
            }
            if (jestTakiSam)
            {
                Debug.Log("Arrround we go");
            }
        } while (jestTakiSam);
    }

    public bool czyMoge(Karta karta)
    {
        bool moge = false;

        // Compares against the running totals, so the answer depends on how far policzPomoce has
        // got.
        if (maxAdmin >= karta.Administracja && liczbaInwestycji >= karta.Kapitał && maxOrg >= karta.Organizacja)
        {
            moge = true;
        }
        return moge;
    }

    public int znajdzKarte(Karta karta)
    {
        // Returns the slot of the first card with a matching kod before the first empty slot, or 0
        // if none matches.
        int finalny = 0;
        for (int i = 0; i < this.rozmiar; i++)
        {
            if (zawartosc[i] == null)
            {
                break;
            }
            else if (zawartosc[i].kod == karta.kod)
            {
                finalny = i;
                break;
            }
        }

        return finalny;
    }

    public bool dodajKarte(Karta karta)
    {
        bool wynik = false;
        Debug.Log("Adding..");
        for (int i = 0; i < rozmiar; i++)
        {
            // A card whose kod is already in the deck is refused; this path returns false without
            // sorting or recounting.
            if (zawartosc[i] != null && zawartosc[i].kod == karta.kod)
            {
                return wynik;
            }
        }
        // Uses the first empty slot. When the deck is full it returns false but still re-sorts and
        // recounts.
        for (int i = 0; i < rozmiar; i++)
        {
            if (zawartosc[i] == null)
            {
                zawartosc[i] = karta;
                obecny++;
                wynik = true;
                break;
            }
        }
        sortowanie();
        policzPomoce();
        return wynik;
    }

    public void zamianaMiejscami(int pierwszy, int drugi)
    {
        Karta tymczasowa;
        tymczasowa = this.zawartosc[drugi];
        this.zawartosc[drugi] = this.zawartosc[pierwszy];
        this.zawartosc[pierwszy] = tymczasowa;
    }

    public void sortowanie()
    {
        // Orders cards by ascending lacznyKoszt, stopping at the first empty slot. After any swap,
        // i is set to 0, and the loop increment restarts the scan at 1. Equal costs are never
        // swapped.
        for (int i = 1; i < rozmiar; i++)
        {
            if (zawartosc[i] == null)
            {
                break;
            }
            if (zawartosc[i].lacznyKoszt < zawartosc[i - 1].lacznyKoszt)
            {
                zamianaMiejscami(i, i - 1);
                i = 0;
            }
        }
    }

    public void usunKarte(Karta karta)
    {
        int miejsce = znajdzKarte(karta);

        // Finds the last filled slot. After the removed slot is nulled, the swap moves the last
        // card into the gap and the null to the end, which keeps cards contiguous before the
        // re-sort.
        int miejsceKoncowe = 0;
        for (int i = 0; i < rozmiar; i++)
        {
            if (this.zawartosc[i] != null)
            {
                miejsceKoncowe = i;
            }
        }
        this.zawartosc[miejsce] = null;
        zamianaMiejscami(miejsce, miejsceKoncowe);
        this.obecny--;
        sortowanie();
        this.policzPomoce();
    }

    public string kodDecku()
    {
        // Example: cards with kod K12 and T05 give "^K12.T05.|", the form that StartScreen.custom
        // and pelnaZgoda expect.
        string wynik = "^";
        for (int i = 0; i < rozmiar; i++)
        {
            if (zawartosc[i] == null)
            {
                break;
            }
            wynik += zawartosc[i].kod;
            wynik += ".";
        }
        wynik += "|";
        return wynik;
    }

}
