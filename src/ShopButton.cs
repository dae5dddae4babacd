/*
 * Handles the shop screen's buttons for choosing and buying ball colours, working through the
 * manager held in MainManuManagerStatic.mainmanuManager. Each colour button selects its ball when
 * the manager reports it as bought and not already active. Otherwise it records the pending colour
 * in Palla, turns off clicks on the shop canvas, and slides CanvasInfoPalla to x 0. BuyBall or
 * CancelBuy then slide the panel back to x -629 and turn shop clicks back on, and BuyBall also
 * calls the manager's purchase method for the recorded colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopButton : MonoBehaviour
{
    public Canvas CanvasInfoPalla;
    public Canvas CanvasShop;
    public Text PriceBall;
    public RawImage ImageBall;

    /// <summary>
    /// The colour picked by the last click on an unbought ball. BuyBall matches it against the four
    /// literals set in the colour handlers, and it stays null until one of those clicks happens.
    /// </summary>
    string Palla;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void VaiHome()
    {
        // Loads a scene by name, so a scene called MainMenu must be in the build settings.
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
    }

    public void CancelBuy()
    {
        // Turns back on the shop canvas clicks that a colour handler turned off while the info
        // panel was showing.
        CanvasShop.GetComponent<GraphicRaycaster>().enabled = true;
        // Only x changes, to the same hidden position BuyBall uses; y is kept as it is.
        CanvasInfoPalla.transform.position = new Vector2(-629, CanvasInfoPalla.transform.position.y);
    }
    public void WhiteBall()
    {
        // White has no bought flag to check, so it is only switched to when it is not already
        // active.
        if (MainManuManagerStatic.mainmanuManager.Ball_Active == "Ball_White")
            return;

        MainManuManagerStatic.mainmanuManager.UseWhiteBall();
    }
    public void RedBall()
    {
        if (MainManuManagerStatic.mainmanuManager.bought_Ball_Red == true)
        {
            if (MainManuManagerStatic.mainmanuManager.Ball_Active == "Ball_Red")
                return;

            MainManuManagerStatic.mainmanuManager.UseRedBall();
        }
        else
        {
            // With the shop's raycaster off, the other ball buttons can't fire while the purchase
            // panel is open.
            CanvasShop.GetComponent<GraphicRaycaster>().enabled = false;
            Palla = "Rossa";
            PriceBall.text = "Price: 20";
            ImageBall.color = new Color32(255, 0, 0, 255);
            CanvasInfoPalla.transform.position = new Vector2(0, CanvasInfoPalla.transform.position.y);
        }
    }
    public void BlackBall()
    {
        if (MainManuManagerStatic.mainmanuManager.bought_Ball_Black == true)
        {
            if (MainManuManagerStatic.mainmanuManager.Ball_Active == "Ball_Black")
                return;

            MainManuManagerStatic.mainmanuManager.UseBlackBall();
        }
        else
        {
            CanvasShop.GetComponent<GraphicRaycaster>().enabled = false;
            Palla = "Nera";
            PriceBall.text = "Price: 20";
            ImageBall.color = new Color32(0, 0, 0, 255);
            CanvasInfoPalla.transform.position = new Vector2(0, CanvasInfoPalla.transform.position.y);
        }
    }
    public void YellowBall()
    {
        if (MainManuManagerStatic.mainmanuManager.bought_Ball_Yellow == true)
        {
            if (MainManuManagerStatic.mainmanuManager.Ball_Active == "Ball_Yellow")
                return;

            MainManuManagerStatic.mainmanuManager.UseYellowBall();
        }
        else
        {
            CanvasShop.GetComponent<GraphicRaycaster>().enabled = false;
            Palla = "Gialla";
            PriceBall.text = "Price: 20";
            ImageBall.color = new Color32(255, 255, 0, 255);
            CanvasInfoPalla.transform.position = new Vector2(0, CanvasInfoPalla.transform.position.y);
        }
    }
    public void BluBall()
    {
        if (MainManuManagerStatic.mainmanuManager.bought_Ball_Blu == true)
        {
            if (MainManuManagerStatic.mainmanuManager.Ball_Active == "Ball_Blu")
                return;

            MainManuManagerStatic.mainmanuManager.UseBluBall();
        }
        else
        {
            CanvasShop.GetComponent<GraphicRaycaster>().enabled = false;
            Palla = "Blu";
            PriceBall.text = "Price: 20";
            ImageBall.color = new Color32(0, 86, 255, 255);
            CanvasInfoPalla.transform.position = new Vector2(0, CanvasInfoPalla.transform.position.y);
        }
    }
    public void BuyBall()
    {
        CanvasShop.GetComponent<GraphicRaycaster>().enabled = true;
        CanvasInfoPalla.transform.position = new Vector2(-629, CanvasInfoPalla.transform.position.y);
        // If Palla is null or matches no branch, the panel closes and nothing is bought. Palla is
        // never cleared, so a later BuyBall call buys the last colour again.
        if (Palla == "Rossa")
        {
            MainManuManagerStatic.mainmanuManager.BuyRedBall();
        }
        else if (Palla == "Nera")
        {
            MainManuManagerStatic.mainmanuManager.BuyBlackBall();
        }
        else if (Palla == "Gialla")
        {
            MainManuManagerStatic.mainmanuManager.BuyYellowBall();
        }
        else if (Palla == "Blu")
        {
            MainManuManagerStatic.mainmanuManager.BuyBluBall();
        }
    }
}
