/*
 * Sells a doubled volley for one shot: pressing it checks coins and game state, charges through
 * GameManager, shows the doubled count and sets doubleballYeS, which Controller reads at release
 * and clears after the first ball.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DoubleBall : MonoBehaviour {

    public static DoubleBall instance;

    public int doubleballYeS;
    public int doubleballFine;

    private int palle;



   public Text TextNumeroPalle;

    public Text TextWait;

    public Canvas CanvasWait;

    private int costo;

    private int monete;

    // Use this for initialization
    void Start () {
        // Controller reaches this button only through this static reference.
        instance = this;



	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void PressDoubleBall ()
    {
        costo  = GameObject.Find("GameManager").GetComponent<GameManager>().Rigo - 2;
        monete = GameObject.Find("GameManager").GetComponent<GameManager>().Monete;

        // Cost equals the normal ball count, Rigo minus 2; with Rigo 7 five coins are needed, and
        // exactly five is enough.
        if (costo <= monete)
        {

            if (Controller.Gamestate == "Normal")
            {



                palle = (GameObject.Find("GameManager").GetComponent<GameManager>().Rigo - 2) * 2;

                TextNumeroPalle.text = palle.ToString();
                GameManagerStatic.gameManager.RemoveMoneteDoppiePalle();

                RimuoviBottone();

            }

            else

            if (Controller.Gamestate == "LaunchBalls")
            {
                TextWait.text = "WAIT END OF SHOT";

                // The wait canvas is slid on screen at x 25, and wait2Seconds slides it back to x
                // 115.
                CanvasWait.transform.position = new Vector2(25, CanvasWait.transform.position.y);


                StartCoroutine("wait2Seconds");

            }

        }


        else
        {
            TextWait.text = "NOT ENOUGH MONEY";

            CanvasWait.transform.position = new Vector2(25, CanvasWait.transform.position.y);

            StartCoroutine("wait2Seconds");

        }




    }

    public void RimuoviBottone ()
    {
        doubleballYeS = 1;
        doubleballFine = 1;


        // The button removes itself once bought, so it cannot be pressed again.
        Destroy(gameObject);


    }

    IEnumerator wait2Seconds()
    {
        yield return new WaitForSeconds(2);

        CanvasWait.transform.position = new Vector2(115, CanvasWait.transform.position.y);
    }



}
