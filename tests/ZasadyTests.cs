/*
 * Checks two rules without the command layer: how Start on cards and points orders the builder's
 * lists, and what policzPomoce puts in zbudowane and the three maxima for deck contents set by
 * hand.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: the order of cards and points by code, and the deck's resources.
/// </summary>
public class ZasadyTests
{
    // Calls a script's Start as the engine does.
    static void Uruchom(MonoBehaviour skrypt)
    {
        // Finds only a non-public instance Start, unlike the engine, which also accepts a public
        // one.
        skrypt.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(skrypt, null);
    }

    [Fact]
    public void KartyIPunktyUkladajaSieWedlugNumeruKodu()
    {
        // Clears without calling Scena, so only the objects made here exist.
        Engine.Clear();
        DeckBulder budownik = new GameObject("DeckBulder").AddComponent<DeckBulder>();
        string[] kody = { "T12", "A10", "T1", "A3", "A1" };
        for (int i = 0; i < kody.Length; i++)
        {
            Karta karta = new GameObject(kody[i]).AddComponent<Karta>();
            karta.kod = kody[i];
            karta.mojaKarta = karta;
            Point punkt = new GameObject("Point").AddComponent<Point>();
            punkt.ja = punkt;
            punkt.mojaKarta = karta;
            punkt.transform.position = new Vector3(i, 0, 0);
            Uruchom(karta);
            Uruchom(punkt);
        }
        Assert.Equal(new[] { "A1", "A3", "A10", "T1", "T12" }, budownik.wszystkieKarty.Select(k => k.kod));
        // Points get x 0 to 4 in creation order, T12 first. Codes sort by letter, then by number,
        // so A1 leads with its point at 4, and A10 follows A3 with its point at 1.
        Assert.Equal(new[] { 4f, 3f, 1f, 2f, 0f }, budownik.miejscaNaKarty.Select(m => m.x));
    }

    [Theory]
    [InlineData("Szpieg,Bank,Gildia", "True,True,True", 1, 2, 2)]
    [InlineData("Zamach,Bank", "False,True", 1, 2, 0)]
    [InlineData("Urzad,Bank,Urzad,Bank,Urzad", "True,True,True,True,True", 2, 5, 0)]
    public void PomoceBudujaKartyWKolejnychPrzejsciach(string karty, string zbudowane, int administracja, int kapital, int organizacja)
    {
        Scena.Zbuduj();
        Deck talia = ZadaniaTests.Talia;
        string[] nazwy = karty.Split(',');
        for (int i = 0; i < nazwy.Length; i++)
        {
            talia.zawartosc[i] = ZadaniaTests.Obiekt(nazwy[i]).GetComponent<Karta>();
        }
        // The slots and the count are set directly, bypassing the UI, before policzPomoce runs.
        talia.obecny = nazwy.Length;
        talia.policzPomoce();
        Assert.Equal(zbudowane, string.Join(",", talia.zbudowane.Take(nazwy.Length)));
        Assert.Equal((administracja, kapital, organizacja), (talia.maksymalnaAdministracja, talia.maksymalnyKapitał, talia.maksymalnaOrganizacja));
    }
}
