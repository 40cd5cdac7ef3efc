/*
 * Spawns missiles where the player touches, placed relative to a planet found by name. Update
 * counts down a half-second cooldown and looks up the planet while it is missing. While
 * UiController's botones object is active, Update passes a newly begun touch to Launch once the
 * cooldown has run out. Launch takes one missile from the selected type's counter text, which
 * serves as the ammo count. It then spawns that type's prefab along the line from the planet to
 * the touch, no closer than minDistance, under the object named MisilHolder.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LaunchMisil : MonoBehaviour
{
    /// <summary>
    /// Cooldown in seconds; a touch launches only at zero or below, and each launch attempt resets
    /// it to 0.5.
    /// </summary>
    public float timer;
    /// <summary>
    /// Counts only missiles actually spawned.
    /// </summary>
    public int launchedMisiles;
    public GameObject planeta;
    /// <summary>
    /// Indexed by misilType; Launch handles the values 0 to 3.
    /// </summary>
    public GameObject[] misil;
    public int misilType;
    Vector3 mouseClickPosition;
    /// <summary>
    /// Spawns nearer to planetaPos than this radius are pushed out to it.
    /// </summary>
    public float minDistance;
    Vector3 planetaPos;
    // Start is called before the first frame update
    void Start()
    {

        // The first launch becomes possible after half a second.
        timer = 0.5f;
    }

    // Update is called once per frame
    void Update()
    {
        // The countdown stops once timer drops below zero.
        if (timer >= 0)
        {
            timer -= 1 * Time.deltaTime;
        }
        // Until an object named "nucleo" exists, planetaPos keeps its previous value, the origin
        // at first.
        if (planeta == null)
        {
            CargarNivel();
        }
        if (GetComponent<UiController>().botones.activeSelf)
        {
            for (var i = 0; i < Input.touchCount; i++)
            {
                // Several touches beginning in one frame fire at most once, because the first
                // resets timer to 0.5.
                if (Input.GetTouch(i).phase == TouchPhase.Began && timer <= 0)
                {
                    timer = 0.5f;
                    Launch(Input.GetTouch(i).position);

                }

            }
        }



    }
    public void CargarNivel()
    {
        if (GameObject.Find("nucleo"))
        {
            planeta = GameObject.Find("nucleo");
        }
        // planetaPos is set only here, and Update calls this only while planeta is null, so later
        // movement of the planet is not followed.
        if (planeta)
        {
            planetaPos = planeta.transform.position;
        }




    }
    public void Launch(Vector2 pos)

    {
        bool launch = false;
        Vector3 mouseClickPosition = Camera.main.ScreenToWorldPoint(pos);
        // Touches whose world y lies outside (-3.6, 4.34) are ignored and spend nothing.
        if (mouseClickPosition.y > -3.6f && mouseClickPosition.y < 4.34f)
        {
            // Each branch parses the count shown at that type's index: "3" becomes "2" and launch
            // is set, while at "0" nothing is spent or spawned. Any other misilType launches
            // nothing.
            if (misilType == 0)
            {
                int cantidadMisiles = int.Parse(GetComponent<UiController>().cantidadMisiles[0].GetComponent<Text>().text);
                if (cantidadMisiles > 0)
                {
                    launch = true;
                    GetComponent<UiController>().cantidadMisiles[0].GetComponent<Text>().text = (cantidadMisiles - 1).ToString();
                }
            }
            else if (misilType == 1)
            {
                int cantidadMisiles = int.Parse(GetComponent<UiController>().cantidadMisiles[1].GetComponent<Text>().text);
                if (cantidadMisiles > 0)
                {
                    launch = true;
                    GetComponent<UiController>().cantidadMisiles[1].GetComponent<Text>().text = (cantidadMisiles - 1).ToString();
                }
            }
            else if (misilType == 2)
            {
                int cantidadMisiles = int.Parse(GetComponent<UiController>().cantidadMisiles[2].GetComponent<Text>().text);
                if (cantidadMisiles > 0)
                {
                    launch = true;
                    GetComponent<UiController>().cantidadMisiles[2].GetComponent<Text>().text = (cantidadMisiles - 1).ToString();
                }
            }
            else if (misilType == 3)
            {
                int cantidadMisiles = int.Parse(GetComponent<UiController>().cantidadMisiles[3].GetComponent<Text>().text);
                if (cantidadMisiles > 0)
                {
                    launch = true;
                    GetComponent<UiController>().cantidadMisiles[3].GetComponent<Text>().text = (cantidadMisiles - 1).ToString();
                }
            }

            if (launch)
            {

                launchedMisiles++;
                // Example: planet at (0,0) and minDistance 2. A touch at (1,0) gives dist 1, below
                // 2, so the missile appears at (2,0). A touch at (3,0) spawns right there.
                Vector2 normalDir = new Vector2(mouseClickPosition.x - planetaPos.x, mouseClickPosition.y - planetaPos.y);
                float dist = Mathf.Sqrt(normalDir.x * normalDir.x + normalDir.y * normalDir.y);
                Vector2 normalizedDir = normalDir / dist;
                if (dist < minDistance)
                {
                    GameObject instMisil = Instantiate(misil[misilType], new Vector3(normalizedDir.x * minDistance + planetaPos.x, normalizedDir.y * minDistance + planetaPos.y, 0), transform.rotation);
                    instMisil.transform.parent = GameObject.Find("MisilHolder").transform;
                }
                else
                {
                    GameObject instMisil = Instantiate(misil[misilType], new Vector3(normalizedDir.x * dist + planetaPos.x, normalizedDir.y * dist + planetaPos.y, 0), transform.rotation);
                    instMisil.transform.parent = GameObject.Find("MisilHolder").transform;

                }


            }
        }



    }
    void OnDrawGizmosSelected()
    {
        // Draws the minDistance radius around planetaPos, translucent, in the editor when the
        // object is selected.
        Gizmos.color = new Color32(255, 255, 255, 50);
        Gizmos.DrawSphere(planetaPos, minDistance);
    }
}
