/*
 * Holds one flag, adLoadedMisil, which two public methods set and clear.
 */
using UnityEngine;

public class LoadedAdController : MonoBehaviour
{   public bool adLoadedMisil;
    public void goTrue()
    {
        adLoadedMisil = true;
    }
    public void goFalse()
    {
        adLoadedMisil = false;
    }
}
