/*
 * A button that imports a fixed deck code through StartScreen.pelnaZgoda on click, finding the
 * StartScreen at start-up.
 */
using UnityEngine;
using UnityEngine.UI;

public class TemplateDeck : MonoBehaviour
{
    public Button ja;
    public string kodDecku;
    StartScreen start;
    void Start()
    {
        ja = this.gameObject.GetComponent<Button>();
        ja.onClick.AddListener(klikniecie);
        start = FindAnyObjectByType<StartScreen>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void klikniecie()
    {
        start.pelnaZgoda(kodDecku);
    }
}
