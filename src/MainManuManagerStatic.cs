/*
 * Holds one MainManuManager reference in a static field, which ShopButton reads.
 */
using UnityEngine;

public static class MainManuManagerStatic
{
    public static MainManuManager mainmanuManager;
}
