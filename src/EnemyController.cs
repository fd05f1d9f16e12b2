using UnityEngine;

/// <summary>
/// Chases the player by moving its position directly, and is removed when a projectile trigger
/// touches it.
/// </summary>
public class EnemyController : MonoBehaviour
{
    //player gameobject
    public GameObject player;

    //init inspector adjustable speed
    public float speed;

    private Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate()
    {
        //clamp movement positional control to follow player object
        transform.position = Vector3.MoveTowards(transform.position, player.transform.position, Time.deltaTime * speed);
    }

    void OnTriggerEnter(Collider other)
    {
        //if hit by a projectile, the enemy is defeated
        if(other.gameObject.CompareTag("projectile"))
        {
            // Large enemies are worth 25 points and all others 10; the tag decides which.
            if(gameObject.CompareTag("EnemyLarge"))
            {
                //if largeEnemy (tagged) is destroyed, check it & increase score
                gameObject.SetActive(false);
                Debug.Log("Large enemy defeated");
                NumberController.ScoreValue += 25;
            }
            else
            {
                //else a small enemy is destroyed, increase score less
                gameObject.SetActive(false);
                Debug.Log("Small enemy defeated");
                NumberController.ScoreValue += 10;
            }
            
            
        }
    }
}
