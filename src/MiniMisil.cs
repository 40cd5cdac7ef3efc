/*
 * When entering a "vacio"-tagged trigger while its Misil is disabled, marks that Misil as inside.
 */
using UnityEngine;

public class MiniMisil : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "vacio" && !GetComponent<Misil>().enabled)
        {
            GetComponent<Misil>().dentroD = true;
            GetComponent<Misil>().dentro = 1;
        }
    }
}
