/*
 * Holds nivel; at 2 the tests expect levels 1–2 locked.
 */
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    public int nivel;
}
