/*
 * Shows a random hint on this object's Text every two seconds, but only when the static
 * enableHints flag set by the menu scene is true. A draw equal to the previous hint is retried
 * after one frame, so the same hint never shows twice in a row.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Hint_Populate_Data : MonoBehaviour
{
    public string[] hint_data;
    public int display_hintNumber;
    public int previousHint;

    public static bool enableHints;

    void Start()
    {
        if (enableHints)
        {
            previousHint = -1;
            StartCoroutine(showHint());
        }
    }

    IEnumerator showHint()
    {
        display_hintNumber = Random.Range(0, hint_data.Length);

        if (display_hintNumber != previousHint)
        {

            GetComponent<Text>().text = "Hint: " + hint_data[display_hintNumber];
            previousHint = display_hintNumber;
            yield return new WaitForSeconds(2);

            StartCoroutine(showHint());
        }
        else {
            yield return null;
            StartCoroutine(showHint());
        }
    }

}
