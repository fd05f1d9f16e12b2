using UnityEngine;

/// <summary>
/// Fires a projectile at the dropper's position on each space press.
/// </summary>
public class ProjectileController : MonoBehaviour
{
    //create player object
    public GameObject player;

    //create dropper object
    public GameObject dropper;

    //init prefab for bullet
    private GameObject prefab;

    //init bullet force
    public float speed = 10.0f;

    //init lifetime of how long before bullet is destroyed
    int lifetime = 1;
    
    //init private rigidbody for bullet physics
    private Rigidbody rb;
    // Start is called before the first frame update
    void Start()
    {
        //load the bullet prefab into encapsulated var
        prefab = Resources.Load("projectile") as GameObject;
    }

    // Update is called once per frame
    void Update()
    {
            //if spacebar, instantiate bullet, set lifetime, retrigger start
            if(Input.GetKeyDown("space"))
            {
                // The field now holds the spawned copy, which Destroy removes after one second;
                // calling Start then loads the prefab into the field again for the next shot.
                prefab = Instantiate(prefab, dropper.transform.position, Quaternion.identity);
                
                Destroy(prefab, lifetime);
                Start();
            }
    }

    void OnTriggerEnter(Collider other)
    {

    }
}
