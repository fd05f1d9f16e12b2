using UnityEngine;

/// <summary>
/// Follows the player and can be swung around them on the vertical axis; holding the right mouse
/// button turns one way, the left the other.
/// </summary>
public class IndicatorController : MonoBehaviour
{
    //inject player gameObject
    public GameObject player;

    //init offset for the indicator
    private Vector3 offset;

    //create vector3 of xz planar
    private Vector3 set = new Vector3(1, 0, 1);
    /// <summary>
    /// Degrees per second; at 120 a full circle takes 3 seconds.
    /// </summary>
    public int rotatespeed = 120;

    // Start is called before the first frame update
    void Start()
    {
        //set the offset as new vector3 of subtracted player position from indicator position
        offset = transform.position - player.transform.position;

    }

    // Update is called once per frame
    void LateUpdate()
    {
        //storing the player position as Vector3 to ref 
        Vector3 pos = player.transform.position;
        
        //move indicator position to offset subtracted player position
        transform.position = pos + offset;

        //if right click
        if(Input.GetMouseButton(1))
        {
            //transform indicator to clockwise rotational around the player offset
            transform.RotateAround(pos, Vector3.up, rotatespeed * Time.deltaTime);
        }
        
        //if left click
        else if(Input.GetMouseButton(0))
        {
            //transform indicator to counterclockwise rotational around the player offset
            transform.RotateAround(pos, Vector3.up, -rotatespeed * Time.deltaTime);
        }

        //keep the swung offset for the next frame
        offset = transform.position - pos;

    }
}
