using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the deck list; mojNr is its slot index in the deck.
/// </summary>
public class ElementDecku : MonoBehaviour
{
    public Button usun;
    public Image usunImage;
    public DeckBulder budownik;
    public TextMeshProUGUI nazwaKarty;
    public TextMeshProUGUI kosztKarty;
    public int mojNr;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Wiring is done lazily on the first frame with no builder set, so the click listener is
        // added once.
        if (!budownik)
        {
            budownik = FindAnyObjectByType<DeckBulder>();
            usun.onClick.AddListener(() =>
            {
                budownik.usunElement(mojNr);
            });
            usunImage = usun.GetComponent<Image>();
        }
    }
}
