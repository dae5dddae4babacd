/*
 * Acts as the shot-cancel area: while the pointer is over it, tiroannullato is true and the aiming
 * ball and laser line are hidden, and Controller checks that flag when a touch ends.
 */
using UnityEngine;

public class AnnullaTiro : MonoBehaviour {

    public bool tiroannullato;
    
    LineRenderer line;
    public GameObject Laser;
    public GameObject PallaTraiettoria;

    // Use this for initialization
    void Start () {

        line = Laser.GetComponent<LineRenderer>();

        tiroannullato = false;


    }

    // Update is called once per frame
    void Update () {
		
	}

    void OnMouseOver()
    {
        GetComponent<Animator>().Play("Zoom");

        tiroannullato = true;

        PallaTraiettoria.SetActive(false);

        line.enabled = false;

    }

    void OnMouseExit()
    {
        // Rebind resets the Animator, undoing the Zoom pose started on hover.
        GetComponent<Animator>().Rebind();

        tiroannullato = false;

        PallaTraiettoria.SetActive(true);

        line.enabled = true;

    }


}
