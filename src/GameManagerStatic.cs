/*
 * Holds one GameManager reference in a static field, reachable from anywhere.
 */
using UnityEngine;

public static class  GameManagerStatic
{
    public static GameManager gameManager;
}
