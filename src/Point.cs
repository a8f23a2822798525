using UnityEngine;

/// <summary>
/// Layout slot tied to a card; nr uses the same code-to-number rule as DeckBulder.dodajDoBazy, so
/// slots sort like the catalogue codes.
/// </summary>
public class Point : MonoBehaviour
{

    public DeckBulder budownik;
    public Karta mojaKarta;
    public Point ja;
    private string kod;
    public float nr;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        // nr accumulates onto its inspector value, so it should start at 0 for the id to match the
        // card's.
        budownik = FindAnyObjectByType<DeckBulder>();
        if (mojaKarta.kod[0] == 'T')
        {
            nr += 100;
        }
        for (int i = 1; i < mojaKarta.kod.Length; i++)
        {
            float mnoznik = mojaKarta.kod.Length - i - 1;
            int cyfra = mojaKarta.kod[i];
            cyfra -= 48;
            nr += Mathf.Pow(10, mnoznik) * cyfra;
        }

        budownik.dodajPunkt(ja);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
