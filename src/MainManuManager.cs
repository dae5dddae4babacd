using UnityEngine;

/// <summary>
/// The main menu's shop: which ball is active, which are bought, and the coins that buy them, all
/// kept in playerShop.dat.
/// </summary>
public class MainManuManager : MonoBehaviour {

    ShopData data;

    public string Ball_Active { get { return data.Ball_Active; } }
    public bool bought_Ball_Red { get { return data.bought_Ball_Red; } }
    public bool bought_Ball_Black { get { return data.bought_Ball_Black; } }
    public bool bought_Ball_Yellow { get { return data.bought_Ball_Yellow; } }
    public bool bought_Ball_Blu { get { return data.bought_Ball_Blu; } }

    void Awake () {
        MainManuManagerStatic.mainmanuManager = this;
        data = ShopData.Load();
    }

    public void UseWhiteBall () { Use("Ball_White"); }
    public void UseRedBall () { Use("Ball_Red"); }
    public void UseBlackBall () { Use("Ball_Black"); }
    public void UseYellowBall () { Use("Ball_Yellow"); }
    public void UseBluBall () { Use("Ball_Blu"); }

    // Every ball costs 20 coins, the price the shop shows.
    public void BuyRedBall () { if (Pay()) { data.bought_Ball_Red = true; data.Save(); } }
    public void BuyBlackBall () { if (Pay()) { data.bought_Ball_Black = true; data.Save(); } }
    public void BuyYellowBall () { if (Pay()) { data.bought_Ball_Yellow = true; data.Save(); } }
    public void BuyBluBall () { if (Pay()) { data.bought_Ball_Blu = true; data.Save(); } }

    void Use (string ball)
    {
        data.Ball_Active = ball;
        data.Save();
    }

    bool Pay ()
    {
        if (data.Monete < 20)
            return false;

        data.Monete -= 20;
        return true;
    }
}
