/*
 * Switches the panels of the opening menu: start, template choice, card browser, rules and help.
 * custom reads the clipboard and opens the consent panel only for text starting with '^'. Choosing
 * yes imports that code through pelnaZgoda, and choosing no opens the empty browser. Both paths
 * reset the camera to (0, 0, -10).
 */
using UnityEngine;
using UnityEngine.UI;

public class StartScreen : MonoBehaviour
{
    public GameObject start;
    public GameObject jakiDeck;
    public GameObject karty;
    public DeckBulder budownik;
    public CameraMovement kamera;
    public Button StworzDeck;
    public Button wrocTemplate;
    public Button customTemplate;
    public Button pomocDoGry;
    public GameObject panelZgody;
    public Button taktak;
    public Button nienie;
    private string kod;
    public GameObject zasadyGry;
    public Button wybórZasad;
    public Button powrot;
    public Help pomoc;


    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        StworzDeck.onClick.AddListener(tworzenieDecku);
        wrocTemplate.onClick.AddListener(wrocT);
        customTemplate.onClick.AddListener(custom);
        nienie.onClick.AddListener(nieZgoda);
        // The lambda reads the kod field when the button is clicked, so it uses the text that
        // custom last copied from the clipboard.
        taktak.onClick.AddListener(() => { pelnaZgoda(kod); });
        wybórZasad.onClick.AddListener(zasady);
        powrot.onClick.AddListener(zasady);
        pomocDoGry.onClick.AddListener(helpStation);
        pomoc.powrot.onClick.AddListener(helpStation);

    }

    // Update is called once per frame
    void Update()
    {

    }

    // Both buttons toggle the help panel, as with the rules.
    void helpStation()
    {
        // The second line reads the state the first line just set, so start always ends opposite
        // to the help panel.
        pomoc.gameObject.SetActive(start.activeSelf);
        start.gameObject.SetActive(!pomoc.gameObject.activeSelf);
    }
    void tworzenieDecku()
    {
        start.gameObject.SetActive(false);
        jakiDeck.gameObject.SetActive(true);
    }

    void wrocT()
    {
        start.gameObject.SetActive(true);
        jakiDeck.gameObject.SetActive(false);
    }

    void custom()
    {
        if (GUIUtility.systemCopyBuffer != null)
        {
            kod = GUIUtility.systemCopyBuffer;
            if (kod.Length > 0)
            {
                if (kod[0] == '^')
                {
                    panelZgody.gameObject.SetActive(true);
                }
            }
        }
        // If the consent panel is open, the browser waits for the player's answer. Otherwise the
        // browser opens at once.
        if (!panelZgody.activeSelf)
        {
            jakiDeck.gameObject.SetActive(false);
            karty.gameObject.SetActive(true);
            budownik.posortujAlfabetycznie();
            kamera.transform.position = new Vector3(0, 0, -10);
        }


    }

    void nieZgoda()
    {
        panelZgody.gameObject.SetActive(false);
        jakiDeck.gameObject.SetActive(false);
        karty.gameObject.SetActive(true);
        kamera.transform.position = new Vector3(0, 0, -10);
    }

    /// <summary>
    /// Gathers characters up to each '.', looks the code up in the catalogue by exact kod and adds
    /// it to the deck. Unknown codes are skipped, '^' is ignored and '|' ends the parse. For
    /// "^K12.T05.|" it adds K12 and then T05, and any text after the last '.' is dropped.
    /// </summary>
    public void pelnaZgoda(string kod)
    {
        string tempKod = "";
        for (int i = 0; i < kod.Length; i++)
        {
            if (kod[i] != '.' && kod[i] != '|' && kod[i] != '^')
            {
                tempKod += kod[i];
            }
            else if (kod[i] == '.')
            {
                for (int a = 0; a < budownik.wszystkieKarty.Length; a++)
                {
                    if (budownik.wszystkieKarty[a].kod == tempKod)
                    {
                        budownik.talia.dodajKarte(budownik.wszystkieKarty[a]);
                        break;
                    }
                }
                tempKod = "";
            }
            else if (kod[i] == '|')
            {
                break;
            }
        }
        panelZgody.gameObject.SetActive(false);
        jakiDeck.gameObject.SetActive(false);
        karty.gameObject.SetActive(true);
        budownik.posortujAlfabetycznie();
        kamera.transform.position = new Vector3(0, 0, -10);
    }
    public void zasady()
    {
        if (zasadyGry.activeSelf)
        {
            zasadyGry.gameObject.SetActive(false);
            start.gameObject.SetActive(true);
        }
        else
        {
            zasadyGry.gameObject.SetActive(true);
            start.gameObject.SetActive(false);
        }
    }
}
