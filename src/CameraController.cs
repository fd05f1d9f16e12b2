using UnityEngine;

/// <summary>
/// Keeps the camera at the offset it had from the player at start, applied after the player has
/// moved this frame.
/// </summary>
public class CameraController : MonoBehaviour
{
    //init player obj
    public GameObject player;
    
    //init private camera offset
    private Vector3 offset;

    // Start is called before the first frame update
    void Start()
    {
        //grab position of camera and subtract the players position it will be based off
        offset = transform.position - player.transform.position;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        //clamp & update the camera offset triggered after update call 
        transform.position = player.transform.position + offset;
    }
}
