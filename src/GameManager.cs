using System.IO;
using UnityEngine;

/// <summary>
/// The game scene's manager: the row (Rigo - 2 balls a shot), the score, the balls launched, the
/// coins, and the end of a game.
/// </summary>
public class GameManager : MonoBehaviour {

    public int Rigo = 3;
    public int Score;
    public int CountPalle;
    public int Monete;

    public AudioClip Kick;
    public EndGame Endgame;

    void Awake () {
        GameManagerStatic.gameManager = this;
        Monete = ShopData.Load().Monete;
    }

    public void Punteggio () {
        Score++;
    }

    public void PlaySoundKick () {
        GetComponent<AudioSource>().clip = Kick;
        GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Pays the double ball: Rigo - 2 coins, the price DoubleBall checks; the purse is saved.
    /// </summary>
    public void RemoveMoneteDoppiePalle () {
        Monete -= Rigo - 2;

        ShopData data = ShopData.Load();
        data.Monete = Monete;
        data.Save();
    }

    /// <summary>
    /// The video's reward is the continue: its panel leaves the screen and play goes on.
    /// </summary>
    public void OkVideo () {
        Endgame.CanvasContinue.transform.position = new Vector2(-279, Endgame.CanvasContinue.transform.position.y);
    }

    /// <summary>
    /// No video, no continue: the game ends.
    /// </summary>
    public void FailedVideo () {
        Endgame.vaiFinish();
    }

    /// <summary>
    /// Stores an empty game scene, with no blocks: an empty playerScene.dat.
    /// </summary>
    public void MemorizzaScenaVuota () {
        File.WriteAllText(Application.persistentDataPath + "/playerScene.dat", "");
    }
}
