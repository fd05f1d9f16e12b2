using UnityEngine;

/// <summary>
/// Holds the health display at its starting offset from the player, updated after movement so it
/// does not lag a frame.
/// </summary>
public class HealthBarController : MonoBehaviour
{
    //player gameobject injection
    public GameObject player;

    //init vector3 for offset rendering
    private Vector3 offset;

    // Start is called before the first frame update
    void Start()
    {
        //clamp offset gathering from transformation due to player gameobject
        offset = transform.position - player.transform.position;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        //move sprite to always maintain positional object offset based upon player
        transform.position = player.transform.position + offset;
    }
}
