/*
 * Shared one-, two- and three-second WaitForSeconds objects that coroutines can yield without
 * allocating new ones.
 */
using UnityEngine;

public static class GameConfig
{
    public static readonly WaitForSeconds WaitForSeconds1 = new WaitForSeconds(1);
    public static readonly WaitForSeconds WaitForSeconds2 = new WaitForSeconds(2);
    public static readonly WaitForSeconds WaitForSeconds3 = new WaitForSeconds(3);
}
