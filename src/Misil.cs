/*
 * Two fields the tests read after a trigger with vacio.
 */
using UnityEngine;

public class Misil : MonoBehaviour
{
    public bool dentroD;
    public int dentro;
}
