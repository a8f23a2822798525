/*
 * Drives the scene built by Scena with the same text commands a user types, then reads objects,
 * texts, colours and deck contents straight from Engine.Scene. Every test starts with Wpisz, which
 * rebuilds the scene. Later steps use Scena.Wykonaj on that same scene. A second Wpisz inside a
 * test starts again from nothing, clipboard included. Talia and Widoczne read the first active
 * Deck and DeckBulder.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene is process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/JOBS.md, each typed into the example's scene as a user would.
/// </summary>
public class ZadaniaTests
{
    /// <summary>
    /// Compared field by field through Assert.Equal, so every float component must match exactly,
    /// alpha 1 included.
    /// </summary>
    static readonly Color zielony = new Color(0.5882353f, 1f, 0f);

    /// <summary>
    /// Rebuilds the scene before the commands, so nothing carries over from an earlier test or an
    /// earlier Wpisz.
    /// </summary>
    internal static void Wpisz(params string[] komendy)
    {
        Scena.Zbuduj();
        foreach (string komenda in komendy)
        {
            Scena.Wykonaj(komenda);
        }
    }

    /// <summary>
    /// Unlike Scena.Znajdz, this ignores visibility and throws when no object has that name. For
    /// powrot it always gives the zasadyGry button.
    /// </summary>
    internal static GameObject Obiekt(string nazwa)
    {
        return Engine.Scene.First(o => o.name == nazwa);
    }

    internal static string Tekst(string nazwa)
    {
        return Obiekt(nazwa).GetComponent<TextMeshProUGUI>().text;
    }

    internal static Deck Talia => Object.FindAnyObjectByType<Deck>();

    /// <summary>
    /// The implicit bool test skips empty slots, so an empty deck gives "" and names keep their
    /// slot order.
    /// </summary>
    internal static string Zawartosc => string.Join(",", Talia.zawartosc.Where(k => k).Select(k => k.name));

    static string Widoczne => string.Join(",", Object.FindAnyObjectByType<DeckBulder>().wszystkieKarty
        .Where(k => k.gameObject.activeSelf).Select(k => k.name + "@" + k.transform.position.x));

    [Fact]
    public void StartOtwieraWyborDeckuIWraca()
    {
        Wpisz("click StworzDeck");
        Assert.True(Obiekt("jakiDeck").activeSelf);
        Assert.False(Obiekt("start").activeSelf);
        Scena.Wykonaj("click wrocTemplate");
        Assert.True(Obiekt("start").activeSelf);
        Assert.False(Obiekt("jakiDeck").activeSelf);
    }

    [Fact]
    public void ZasadyOtwierajaSieIZamykaja()
    {
        Wpisz("click wybórZasad");
        Assert.True(Obiekt("zasadyGry").activeSelf);
        Assert.False(Obiekt("start").activeSelf);
        Scena.Wykonaj("click powrot");
        Assert.False(Obiekt("zasadyGry").activeSelf);
        Assert.True(Obiekt("start").activeSelf);
    }

    [Fact]
    public void PomocLiczyOdZeraDoPieciuIWraca()
    {
        // Six clicks on plus0 are expected to stop display0 at 5, and a click on minus1 to leave
        // display1 at 0. The later click powrot reaches pomoc's button because Znajdz skips the
        // hidden zasadyGry one.
        Wpisz(new[] { "click pomocDoGry" }.Concat(Enumerable.Repeat("click plus0", 6)).Append("click minus1").ToArray());
        Assert.False(Obiekt("start").activeSelf);
        Assert.Equal(new[] { "5", "0" }, new[] { "display0", "display1" }.Select(Tekst));
        Scena.Wykonaj("click powrot");
        Assert.False(Obiekt("pomoc").activeSelf);
        Assert.True(Obiekt("start").activeSelf);
    }

    [Fact]
    public void PustyDeckBezKoduWSchowku()
    {
        // The swipe comes before the catalog opens and must leave the camera at (0, 0, -10). abc
        // is no deck code, so no consent panel appears and the catalog opens empty and alphabetic,
        // 3.5 apart.
        Wpisz("swipe 900 100", "clip abc", "click StworzDeck", "click customTemplate");
        Assert.True(Obiekt("karty").activeSelf);
        Assert.False(Obiekt("panelZgody").activeSelf);
        Assert.Equal("", Zawartosc);
        Assert.Equal("Bank@0,Gildia@3.5,Szpieg@7,Twierdza@10.5,Urzad@14,Zamach@17.5", Widoczne);
        Assert.Equal("(0, 0, -10)", Obiekt("Main Camera").transform.position.ToString());
    }

    [Fact]
    public void KodZeSchowkaPytaIImportuje()
    {
        // X9 matches no card, yet the two known ones are expected to be imported. The second half
        // rebuilds the scene and declines with nienie, which must still open the catalog, with an
        // empty deck.
        Wpisz("clip ^A1.X9.T1.|", "click StworzDeck", "click customTemplate");
        Assert.True(Obiekt("panelZgody").activeSelf);
        Assert.False(Obiekt("karty").activeSelf);
        Scena.Wykonaj("click taktak");
        Assert.Equal("Urzad,Szpieg", Zawartosc);
        Assert.True(Obiekt("karty").activeSelf);
        Wpisz("clip ^A1.T1.|", "click StworzDeck", "click customTemplate", "click nienie");
        Assert.Equal("", Zawartosc);
        Assert.True(Obiekt("karty").activeSelf);
    }

    [Fact]
    public void SzablonWypelniaDeck()
    {
        Wpisz("click StworzDeck", "click Dwor");
        Assert.Equal("Szpieg,Twierdza,Zamach", Zawartosc);
        Assert.True(Obiekt("karty").activeSelf);
    }

    [Fact]
    public void KatalogSzukaISortuje()
    {
        // INTRYGA is expected to match Szpieg and Zamach, whose descriptions hold Intryga in
        // another case, and to pack them from x 0. Typing nothing then clears the search.
        Wpisz("click StworzDeck", "click customTemplate", "type INTRYGA");
        Assert.Equal("Szpieg@0,Zamach@3.5", Widoczne);
        Scena.Wykonaj("type");
        // Turning koszt on is expected to turn Alfabet off and put Bank first. Turning Alfabet
        // back on should turn koszt off; only the last three places are checked here.
        Scena.Wykonaj("toggle koszt");
        Assert.Equal("Bank", Object.FindAnyObjectByType<DeckBulder>().wszystkieKarty[0].name);
        Assert.Equal("Gildia@10.5,Twierdza@14,Zamach@17.5", string.Join(",", Widoczne.Split(',').Skip(3)));
        Assert.False(Obiekt("Alfabet").GetComponent<Toggle>().isOn);
        Scena.Wykonaj("toggle Alfabet");
        Assert.StartsWith("Bank@0,Gildia@3.5,Szpieg@7", Widoczne);
        Assert.False(Obiekt("koszt").GetComponent<Toggle>().isOn);
    }

    [Fact]
    public void PrzesuniecieKamery()
    {
        // A swipe from 100 to 500 should move the camera one 3.5 step left, and the shorter 500 to
        // 300 swipe should leave it there. After the swipe back, WPrawo should reach 3.5 and WLewo
        // should step back to 0.
        Wpisz("click StworzDeck", "click customTemplate", "swipe 100 500");
        Assert.Equal(-3.5f, Obiekt("Main Camera").transform.position.x);
        Scena.Wykonaj("swipe 500 300");
        Assert.Equal(-3.5f, Obiekt("Main Camera").transform.position.x);
        Scena.Wykonaj("swipe 500 100");
        Scena.Wykonaj("click WPrawo");
        Assert.Equal(3.5f, Obiekt("Main Camera").transform.position.x);
        Scena.Wykonaj("click WLewo");
        Assert.Equal(0f, Obiekt("Main Camera").transform.position.x);
    }

    [Fact]
    public void ZaznaczenieKarty()
    {
        // A second tap should undo the selection and restore blue to 1. After deckPrzycisk with
        // nothing selected, a tap should no longer select.
        Wpisz("click StworzDeck", "click customTemplate", "tap Bank");
        Karta bank = Obiekt("Bank").GetComponent<Karta>();
        Assert.True(bank.zaznaczona);
        Assert.NotEqual(1f, bank.ja.color.b);
        Scena.Wykonaj("tap Bank");
        Assert.False(bank.zaznaczona);
        Assert.Equal(1f, bank.ja.color.b);
        Scena.Wykonaj("click deckPrzycisk");
        Scena.Wykonaj("tap Bank");
        Assert.False(bank.zaznaczona);
    }

    [Fact]
    public void DodanieDoDecku()
    {
        Wpisz("click StworzDeck", "click customTemplate", "tap Urzad", "tap Bank", "click deckPrzycisk");
        Assert.Equal("Bank,Urzad", Zawartosc);
        Assert.False(Obiekt("Urzad").GetComponent<Karta>().zaznaczona);
        Assert.Equal(new[] { "2", "2", "3", "0" }, Zasoby);
    }

    /// <summary>
    /// Kupcy fills four of the five slots and Twierdza the fifth, which leaves no room for Zamach.
    /// </summary>
    static readonly string[] pelnyDeck = { "click StworzDeck", "click Kupcy", "tap Twierdza", "tap Zamach", "click deckPrzycisk" };

    /// <summary>
    /// Reads liczbaKartText, maksymalnaAdministracja, maksymalnyKapitał and maksymalnaOrganizacja
    /// in that order; Urzad with Bank is expected to give 2, 2, 3, 0.
    /// </summary>
    static string[] Zasoby => new[] { "liczbaKartText", "maksymalnaAdministracja", "maksymalnyKapitał", "maksymalnaOrganizacja" }.Select(Tekst).ToArray();

    [Fact]
    public void KartaBezMiejscaNieWychodziPozaDeck()
    {
        Wpisz(pelnyDeck);
        Assert.DoesNotContain("Zamach", Zawartosc);
        Assert.Contains("Twierdza", Zawartosc);
        Assert.False(Obiekt("Zamach").GetComponent<Karta>().zaznaczona);
        Assert.Equal(new[] { "5", "3", "4", "2" }, Zasoby);
    }

    [Fact]
    public void OdrzuconyDuplikatNieZatrzymujeReszty()
    {
        // Bank is already in the deck when it is selected again. Rejecting it must not keep Urzad
        // out.
        Wpisz("click StworzDeck", "click customTemplate", "tap Bank", "click deckPrzycisk", "tap Bank", "tap Urzad", "click deckPrzycisk");
        Assert.Equal("Bank,Urzad", Zawartosc);
        Assert.Equal("2", Tekst("liczbaKartText"));
    }

    [Fact]
    public void ZasobyZarazPoImporcie()
    {
        // Resources are expected right after the template click, with no further command. The
        // ^A2.A2.| import then holds Bank only once.
        Wpisz("click StworzDeck", "click Kupcy");
        Assert.Equal(new[] { "4", "2", "3", "2" }, Zasoby);
        Scena.Wykonaj("click deckPrzycisk");
        Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(zielony, Obiekt("usun" + i).GetComponent<Image>().color));
        Wpisz("clip ^A2.A2.|", "click StworzDeck", "click customTemplate", "click taktak");
        Assert.Equal("1", Tekst("liczbaKartText"));
    }

    [Fact]
    public void PelnyDeckCzysciCaleZaznaczenie()
    {
        // Clicking deckPrzycisk on a full deck with Zamach and Szpieg selected should open the
        // list and clear both selections and Szpieg's tint.
        Wpisz(pelnyDeck.Concat(new[] { "tap Zamach", "tap Szpieg", "click deckPrzycisk" }).ToArray());
        Assert.True(Obiekt("wygladDecku").activeSelf);
        Assert.False(Obiekt("Szpieg").GetComponent<Karta>().zaznaczona);
        Assert.Equal(1f, Obiekt("Szpieg").GetComponent<Karta>().ja.color.b);
        Assert.False(Obiekt("Zamach").GetComponent<Karta>().zaznaczona);
    }

    [Fact]
    public void ListaDeckuZKosztamiIKolorami()
    {
        // The expected costs follow the table's Administracja, Kapitał, Organizacja and Intryga
        // columns, so Bank is 1/0/0/0 and Zamach 5/5/5/3. The second click opens the list, whose
        // unused rows stay hidden.
        Wpisz("click StworzDeck", "click customTemplate", "tap Zamach", "tap Bank", "click deckPrzycisk", "click deckPrzycisk");
        Assert.True(Obiekt("wygladDecku").activeSelf);
        Assert.Equal(new[] { "Bank", "1/0/0/0", "Zamach", "5/5/5/3" }, new[] { "nazwaKarty0", "kosztKarty0", "nazwaKarty1", "kosztKarty1" }.Select(Tekst));
        Assert.Equal(zielony, Obiekt("usun0").GetComponent<Image>().color);
        Assert.Equal(new Color(1f, 0f, 0f), Obiekt("usun1").GetComponent<Image>().color);
        Assert.False(Obiekt("taliaUI2").activeSelf);
        Scena.Wykonaj("click deckPrzycisk");
        Assert.False(Obiekt("wygladDecku").activeSelf);
        Assert.False(Obiekt("taliaUI0").activeSelf);
    }

    [Fact]
    public void UsuniecieZDecku()
    {
        // usun0 removes Bank from the first row, and Urzad should move up into row 0.
        Wpisz("click StworzDeck", "click customTemplate", "tap Urzad", "tap Bank", "click deckPrzycisk", "click deckPrzycisk", "click usun0");
        Assert.Equal("Urzad", Zawartosc);
        Assert.Equal("Urzad", Tekst("nazwaKarty0"));
        Assert.False(Obiekt("taliaUI1").activeSelf);
        Assert.Equal(new[] { "1", "2", "2" }, new[] { "liczbaKartText", "maksymalnaAdministracja", "maksymalnyKapitał" }.Select(Tekst));
    }

    [Fact]
    public void KodDeckuWracaTymSamymDeckiem()
    {
        // wezKod should copy the deck in slot order, Bank then Urzad. Pasting that code into a
        // fresh scene should give the same deck back.
        Wpisz("click StworzDeck", "click customTemplate", "tap Urzad", "tap Bank", "click deckPrzycisk", "click wezKod");
        string kod = GUIUtility.systemCopyBuffer;
        Assert.Equal("^A2.A1.|", kod);
        Wpisz("clip " + kod, "click StworzDeck", "click customTemplate", "click taktak");
        Assert.Equal("Bank,Urzad", Zawartosc);
    }
}
