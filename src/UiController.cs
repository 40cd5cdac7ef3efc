/*
 * Holds the no-ads object, the button group and four count labels.
 */
using UnityEngine;

public class UiController : MonoBehaviour
{
    public GameObject NoAds;
    public GameObject botones;
    public GameObject[] cantidadMisiles;
}
