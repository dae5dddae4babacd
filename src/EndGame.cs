/*
 * Drives the end-of-game buttons: showing the final score, returning to the main menu, or asking
 * AdManager for a rewarded video.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EndGame : MonoBehaviour {

    public Canvas CanvasContinue;
    public Canvas CanvasFinish;

    public GameManager Gamemanager;

    public AdManager Admanager;


    public Text TestoScoreFinish;

    public Canvas CanvasLastChance;

    public AudioManager Audiomanager;

   

    // Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void vaiFinish ()
    {
        // The continue canvas is slid off at x -279 while the finish canvas takes x 0.
        CanvasContinue.transform.position = new Vector2(-279, CanvasContinue.transform.position.y);


        CanvasFinish.transform.position   = new Vector2(0, CanvasFinish.transform.position.y);


        TestoScoreFinish.text = Gamemanager.Score.ToString();


        Audiomanager.Stop();
        Gamemanager.MemorizzaScenaVuota();

    }


    public void vaiHome ()
    {

        Pause.isPaused = false;

        // Time.timeScale survives scene loads, so it is restored to 1 before MainMenu loads.
        Time.timeScale = 1;

        Gamemanager.MemorizzaScenaVuota();

        SceneManager.LoadScene("MainMenu");
    }

    public void vaiVideo ()
    {

        Pause.isPaused = false;

        // The ad's result comes back through AdManager to GameManager.
        Admanager.ShowRewardedVideo();
    }
}
