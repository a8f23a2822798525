/*
 * Shows four counters, each kept between 0 and 5 by its plus and minus button and redrawn every
 * frame. StartScreen wires powrot to close this panel.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Help : MonoBehaviour
{
    public TextMeshProUGUI[] display;
    public Button[] plusy;
    public Button[] minusy;

    public int[] wartosci;
    public Button powrot;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        plusy[0].onClick.AddListener(() => { dodaj(0); });
        plusy[1].onClick.AddListener(() => { dodaj(1); });
        plusy[2].onClick.AddListener(() => { dodaj(2); });
        plusy[3].onClick.AddListener(() => { dodaj(3); });
        minusy[0].onClick.AddListener(() => { odejmij(0); });
        minusy[1].onClick.AddListener(() => { odejmij(1); });
        minusy[2].onClick.AddListener(() => { odejmij(2); });
        minusy[3].onClick.AddListener(() => { odejmij(3); });
        // Start sets four counters, matching the four button pairs, so display needs at least four
        // labels.
        wartosci = new int[4];
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < wartosci.Length; i++)
        {
            display[i].text = wartosci[i].ToString();
        }
    }

    public void dodaj(int numer)
    {
        wartosci[numer]++;
        // Increasing past 5 leaves 5, and decreasing below 0 leaves 0.
        if (wartosci[numer] > 5)
        {
            wartosci[numer] = 5;
        }
    }

    public void odejmij(int numer)
    {
        wartosci[numer]--;
        if (wartosci[numer] < 0)
        {
            wartosci[numer] = 0;
        }
    }
}
