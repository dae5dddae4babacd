using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SoldiUpFadeAway : MonoBehaviour
{

    float duration;
    public Text TextUp;

    // Use this for initialization
    void Start()
    {
        // The fade starts as soon as the object exists and ends by destroying it.
        StartCoroutine(DoFade());
    }

    // FadeOut routine for the object which contains this script.
    IEnumerator DoFade()
    {
        // just making a reference variable for the color
        Color MyColor = TextUp.color;

        // At 2 alpha per second, a fully opaque text fades in about 0.5 s; alpha may end slightly
        // below zero.
        while (MyColor.a > 0)
        {
            // fixed-speed fade
            MyColor.a -= 2 * Time.deltaTime;
            // Make changes actually get applied to the color
            TextUp.color = MyColor;
            // wait for a frame, continue at start of while if-statement if MyColor.a > 0
            yield return null;
        }
        // Waits one more frame after the text is invisible before destroying the object.
        yield return null;
        Destroy(gameObject);
    }
    // Update is called once per frame
    void Update()
    {
    }
}
