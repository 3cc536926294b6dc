/*
 * Picks one of six praise phrases at random when the object starts and writes it to this object's
 * TextMesh and to the shadow's TextMesh, so both show the same words; getText returns the phrase
 * afterwards.
 */
using UnityEngine;

public class scr_AmazingTextGenerator : MonoBehaviour
{
    private string text;
    public GameObject shadow;
    // Use this for initialization
    void Start()
    {
        // The integer overload of Random.Range excludes the upper bound, so the result is 0 to 5
        // and every case below sets text.
        int randomText = Random.Range(0, 6);
        switch (randomText)
        {
            case 0:
                text = "Smart!";
                break;
            case 1:
                text = "Amazing!";
                break;
            case 2:
                text = "Clever!";
                break;
            case 3:
                text = "Brilliant!";
                break;
            case 4:
                text = "Excellent!";
                break;
            case 5:
                text = "Well done!";
                break;
        }

        GetComponent<TextMesh>().text = text;
        shadow.GetComponent<TextMesh>().text = text;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public string getText()
    {
        return text;
    }
}
