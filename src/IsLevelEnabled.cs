using UnityEngine;
using UnityEngine.UI;

public class IsLevelEnabled : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

        // Disables the button once nivel reaches this level's number, read from the first child's
        // Text as an integer.
        if (GameObject.Find("PlayerData").GetComponent<PlayerData>().nivel >= int.Parse(gameObject.transform.GetChild(0).GetComponent<Text>().text))
        {
            GetComponent<Button>().interactable = false;
        }


    }

    // Update is called once per frame
    void Update()
    {

    }
}
