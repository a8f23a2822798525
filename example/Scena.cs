/*
 * Builds a fixed scene of cards, deck-building panels and buttons, runs typed text commands
 * against it one at a time and renders the visible scene as text. Zbuduj runs first: it clears the
 * engine and creates every object in an order that Znajdz, Ekran and Engine.Frame all follow.
 * Wykonaj turns one command into a click, tap, typed text, toggle, clipboard change or touch
 * sequence, then runs a frame. Ekran then lists what the active objects show.
 */
using System;
using System.Globalization;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the scene as the engine would load it, passes on the commands
/// typed and prints what the scene shows.
/// </summary>
public static class Scena
{
    /// <summary>
    /// One row per card: name, code, description, then six numbers parsed into Administracja,
    /// Kapitał, Organizacja, Intryga, Siła and Wytrzymałość in that order, so Bank gets 1, 0, 0, 0,
    /// 0, 1.
    /// </summary>
    static readonly string[][] karty =
    {
        new[] { "Urzad", "A1", "Daje administracje", "1", "1", "0", "0", "0", "2" },
        new[] { "Bank", "A2", "Przynosi kapital", "1", "0", "0", "0", "0", "1" },
        new[] { "Gildia", "A3", "Organizuje kupcow", "1", "2", "0", "0", "2", "0" },
        new[] { "Twierdza", "A10", "Mury i straz", "2", "3", "2", "0", "0", "3" },
        new[] { "Szpieg", "T1", "Intryga na dworze", "0", "0", "1", "1", "0", "0" },
        new[] { "Zamach", "T12", "Intryga przeciw krolowi", "5", "5", "5", "3", "0", "0" },
    };

    public static void Zbuduj()
    {
        // Empties the scene list, the touches and the clipboard, so each call builds a fresh scene
        // rather than adding to the old one.
        Engine.Clear();
        CameraMovement kamera = Dodaj<CameraMovement>("Main Camera", null);
        kamera.transform.position = new Vector3(0, 0, -10);
        Deck talia = Dodaj<Deck>("Deck", null);
        // Set before the taliaUI rows near the end of this method are made, because exactly
        // rozmiar rows are built.
        talia.rozmiar = 5;
        DeckBulder budownik = Dodaj<DeckBulder>("DeckBulder", null);
        StartScreen ekran = Dodaj<StartScreen>("StartScreen", null);
        for (int i = 0; i < karty.Length; i++)
        {
            string[] k = karty[i];
            Karta karta = Dodaj<Karta>(k[0], null);
            karta.mojaKarta = karta;
            karta.ja = karta.gameObject.AddComponent<SpriteRenderer>();
            karta.kod = k[1];
            karta.tekst = k[2];
            karta.Administracja = int.Parse(k[3]);
            karta.Kapitał = int.Parse(k[4]);
            karta.Organizacja = int.Parse(k[5]);
            karta.Intryga = int.Parse(k[6]);
            karta.Siła = int.Parse(k[7]);
            karta.Wytrzymałość = int.Parse(k[8]);
            Point punkt = Dodaj<Point>("Point", null);
            punkt.ja = punkt;
            punkt.mojaKarta = karta;
            // Points sit 3.5 apart in table order, so x runs 0, 3.5, 7, 10.5, 14 and 17.5 for the
            // six rows, and each card starts on its point.
            punkt.transform.position = new Vector3(3.5f * i, 0, 0);
            karta.transform.position = punkt.transform.position;
        }

        // Only start is created active. Buttons under the hidden panels stay out of Znajdz, Ekran
        // and Frame until their panel is shown, because activeInHierarchy follows the parent.
        ekran.start = Obiekt("start", null, true);
        ekran.StworzDeck = Dodaj<Button>("StworzDeck", ekran.start);
        ekran.wybórZasad = Dodaj<Button>("wybórZasad", ekran.start);
        ekran.pomocDoGry = Dodaj<Button>("pomocDoGry", ekran.start);

        ekran.jakiDeck = Obiekt("jakiDeck", null, false);
        ekran.customTemplate = Dodaj<Button>("customTemplate", ekran.jakiDeck);
        ekran.wrocTemplate = Dodaj<Button>("wrocTemplate", ekran.jakiDeck);
        // Template buttons hold a deck code in the same ^CODE.CODE.| form as the clipboard. Kupcy
        // lists the codes of Bank, Urzad, Gildia and Szpieg.
        Szablon("Kupcy", "^A2.A1.A3.T1.|", ekran.jakiDeck);
        Szablon("Dwor", "^T1.T12.A10.|", ekran.jakiDeck);

        ekran.panelZgody = Obiekt("panelZgody", null, false);
        ekran.taktak = Dodaj<Button>("taktak", ekran.panelZgody);
        ekran.nienie = Dodaj<Button>("nienie", ekran.panelZgody);

        ekran.zasadyGry = Obiekt("zasadyGry", null, false);
        ekran.powrot = Dodaj<Button>("powrot", ekran.zasadyGry);

        Help pomoc = Dodaj<Help>("pomoc", null);
        // Hidden right after creation; the rows below are active themselves and show once this
        // panel does.
        pomoc.gameObject.SetActive(false);
        pomoc.display = new TextMeshProUGUI[4];
        pomoc.plusy = new Button[4];
        pomoc.minusy = new Button[4];
        for (int i = 0; i < 4; i++)
        {
            pomoc.display[i] = Dodaj<TextMeshProUGUI>("display" + i, pomoc.gameObject);
            pomoc.plusy[i] = Dodaj<Button>("plus" + i, pomoc.gameObject);
            pomoc.minusy[i] = Dodaj<Button>("minus" + i, pomoc.gameObject);
        }
        // A second object named powrot. Znajdz returns the first visible one in creation order, so
        // click powrot reaches the zasadyGry button while that panel shows and this one while only
        // pomoc shows.
        pomoc.powrot = Dodaj<Button>("powrot", pomoc.gameObject);
        ekran.pomoc = pomoc;

        GameObject calosc = Obiekt("karty", null, false);
        ekran.karty = calosc;
        ekran.budownik = budownik;
        ekran.kamera = kamera;
        budownik.calosc = calosc;
        budownik.kamera = kamera;
        budownik.talia = talia;
        budownik.searchBar = Dodaj<TMP_InputField>("searchBar", calosc);
        budownik.Alfabet = Dodaj<Toggle>("Alfabet", calosc);
        budownik.Alfabet.isOn = true;
        budownik.koszt = Dodaj<Toggle>("koszt", calosc);
        budownik.deckPrzycisk = Dodaj<Button>("deckPrzycisk", calosc);
        budownik.wezKod = Dodaj<Button>("wezKod", calosc);
        budownik.WLewo = Dodaj<Button>("WLewo", calosc);
        budownik.WPrawo = Dodaj<Button>("WPrawo", calosc);
        budownik.maksymalnaAdministracja = Dodaj<TextMeshProUGUI>("maksymalnaAdministracja", calosc);
        budownik.maksymalnyKapitał = Dodaj<TextMeshProUGUI>("maksymalnyKapitał", calosc);
        budownik.maksymalnaOrganizacja = Dodaj<TextMeshProUGUI>("maksymalnaOrganizacja", calosc);
        budownik.liczbaKartText = Dodaj<TextMeshProUGUI>("liczbaKartText", calosc);
        budownik.wygladDecku = Obiekt("wygladDecku", calosc, false);
        // One hidden row per deck slot. Each row's usun button gets an Image, so Ekran prints its
        // colour whenever it is not white.
        budownik.taliaUI = new ElementDecku[talia.rozmiar];
        for (int i = 0; i < talia.rozmiar; i++)
        {
            ElementDecku wiersz = Dodaj<ElementDecku>("taliaUI" + i, budownik.wygladDecku);
            wiersz.gameObject.SetActive(false);
            wiersz.usun = Dodaj<Button>("usun" + i, wiersz.gameObject);
            wiersz.usunImage = wiersz.usun.gameObject.AddComponent<Image>();
            wiersz.nazwaKarty = Dodaj<TextMeshProUGUI>("nazwaKarty" + i, wiersz.gameObject);
            wiersz.kosztKarty = Dodaj<TextMeshProUGUI>("kosztKarty" + i, wiersz.gameObject);
            budownik.taliaUI[i] = wiersz;
        }
        // Start runs only on scripts that are active now. Scripts under hidden panels start in the
        // first frame after they become visible.
        Engine.Frame();
    }

    /// <summary>
    /// With a null rodzic the object stays at the top. Its visibility depends on its own flag and
    /// on every ancestor.
    /// </summary>
    static GameObject Obiekt(string nazwa, GameObject rodzic, bool aktywny)
    {
        GameObject obiekt = new GameObject(nazwa);
        obiekt.transform.parent = rodzic ? rodzic.transform : null;
        obiekt.SetActive(aktywny);
        return obiekt;
    }

    static T Dodaj<T>(string nazwa, GameObject rodzic) where T : Component, new()
    {
        return Obiekt(nazwa, rodzic, true).AddComponent<T>();
    }

    /// <summary>
    /// The Button and the TemplateDeck holding kod share one object, which click finds by nazwa.
    /// </summary>
    static void Szablon(string nazwa, string kod, GameObject rodzic)
    {
        Dodaj<Button>(nazwa, rodzic).gameObject.AddComponent<TemplateDeck>().kodDecku = kod;
    }

    /// <summary>
    /// The visible object of that name, or null.
    /// </summary>
    public static GameObject Znajdz(string nazwa)
    {
        // Walks the objects in creation order and skips hidden ones, so among duplicate names the
        // first visible one wins.
        foreach (GameObject obiekt in Engine.Scene)
        {
            if (obiekt.name == nazwa && obiekt.activeInHierarchy)
            {
                return obiekt;
            }
        }
        return null;
    }

    /// <summary>
    /// Carries out one typed command, then runs one frame.
    /// </summary>
    public static void Wykonaj(string linia)
    {
        // Splits at the first space only. "swipe 900 100" gives the command swipe with the rest
        // "900 100", and clip keeps any spaces in its text. An empty line gives the command "" and
        // falls to the help message.
        string[] czesci = linia.Trim().Split(' ', 2);
        string reszta = czesci.Length > 1 ? czesci[1] : "";
        // type always targets searchBar and uses the rest as the text, so "type" alone empties the
        // search bar. Every other command takes the rest as an object name.
        string nazwa = czesci[0] == "type" ? "searchBar" : reszta;
        GameObject obiekt = Znajdz(nazwa);
        switch (czesci[0])
        {
            case "clip":
                GUIUtility.systemCopyBuffer = reszta;
                break;
            case "swipe":
                // Needs two numbers, the start x and then the end x. Each Dotknij runs its own
                // frame, so Update sees Began, Moved and Ended in three separate frames.
                string[] x = reszta.Split(' ');
                Dotknij(TouchPhase.Began, x[0]);
                Dotknij(TouchPhase.Moved, x[1]);
                Dotknij(TouchPhase.Ended, x[1]);
                // Clears the touches, so the closing frame and every later one see touchCount 0.
                Engine.Touch();
                break;
            case "click":
            case "tap":
            case "type":
            case "toggle":
                // A missing or hidden target prints a message and still reaches the frame below.
                if (!obiekt)
                {
                    Console.WriteLine("No visible object is named " + nazwa + ".");
                }
                else if (czesci[0] == "click")
                {
                    Engine.Click(obiekt);
                }
                else if (czesci[0] == "tap")
                {
                    // Calls OnMouseDown on every component of the object that defines one.
                    Engine.Tap(obiekt);
                }
                else if (czesci[0] == "type")
                {
                    obiekt.GetComponent<TMP_InputField>().text = reszta;
                }
                else
                {
                    obiekt.GetComponent<Toggle>().isOn = !obiekt.GetComponent<Toggle>().isOn;
                }
                break;
            default:
                Console.WriteLine("Commands: click NAME, tap NAME, type TEXT, toggle NAME, swipe X1 X2, clip TEXT");
                break;
        }
        // Every command ends with exactly one frame here, even an unknown one; swipe adds three
        // more before it.
        Engine.Frame();
    }

    static void Dotknij(TouchPhase faza, string x)
    {
        // Parses with the invariant culture, so 0.5 reads the same in any locale. y and z stay 0.
        Engine.Touch(new Touch { phase = faza, position = new Vector3(float.Parse(x, CultureInfo.InvariantCulture), 0, 0) });
        Engine.Frame();
    }

    /// <summary>
    /// Each visible object that shows something, with what it shows, then the clipboard.
    /// </summary>
    public static string Ekran()
    {
        StringBuilder ekran = new StringBuilder("----\n");
        foreach (GameObject obiekt in Engine.Scene)
        {
            if (!obiekt.activeInHierarchy)
            {
                continue;
            }
            StringBuilder opis = new StringBuilder();
            // Position is shown only for cards and the camera, as in "Main Camera: at (0, 0,
            // -10)".
            if (obiekt.GetComponent<Karta>() || obiekt.GetComponent<CameraMovement>())
            {
                opis.Append(" at " + obiekt.transform.position);
            }
            if (obiekt.GetComponent<Button>())
            {
                opis.Append(" [button]");
            }
            if (obiekt.GetComponent<Toggle>())
            {
                opis.Append(obiekt.GetComponent<Toggle>().isOn ? " [x]" : " [ ]");
            }
            if (obiekt.GetComponent<TMP_InputField>())
            {
                opis.Append(" \"" + obiekt.GetComponent<TMP_InputField>().text + "\"");
            }
            if (obiekt.GetComponent<TextMeshProUGUI>())
            {
                // A null text still appends a space, so that object is listed with an empty value.
                opis.Append(" " + obiekt.GetComponent<TextMeshProUGUI>().text);
            }
            // Image wins over SpriteRenderer. With neither component, kolor is null and nothing is
            // added.
            Color? kolor = obiekt.GetComponent<Image>() ? obiekt.GetComponent<Image>().color : obiekt.GetComponent<SpriteRenderer>()?.color;
            // Alpha is ignored and plain white is left out, so only tinted objects print a colour,
            // such as RGBA(1.000, 0.000, 0.000, 1.000) for red.
            if (kolor.HasValue && (kolor.Value.r, kolor.Value.g, kolor.Value.b) != (1f, 1f, 1f))
            {
                opis.Append(" " + kolor.Value);
            }
            // Objects that show nothing, such as the bare panel objects, are left off the screen.
            if (opis.Length > 0)
            {
                ekran.Append(obiekt.name + ":" + opis + "\n");
            }
        }
        // A null clipboard prints as empty after the label.
        return ekran.Append("clipboard: " + GUIUtility.systemCopyBuffer + "\n").ToString();
    }
}
