using UnityEngine;

/// <summary>
/// Spawns copies of spawnObj at random points around this object on a repeating timer.
/// </summary>
public class TimedSpawn : MonoBehaviour
{
    //inject gameObj as spawner and stopSpawning boolean
    public GameObject spawnObj;
    public bool stopSpawning;

    //init float of how long near playtime before trigger spawning
    public float spawnTime;

    //init float for spawning interval timing
    public float spawnBreak;

    // Start is called before the first frame update
    void Start()
    {
        //begin repeating spawning 
        InvokeRepeating("SpawnObject", spawnTime, spawnBreak);
    }

    public void SpawnObject()
    {
        //setting vectors to vars for maths
        float xPos = transform.position.x;
        float zPos = transform.position.z;

        //built vector3 for omni spawn on radius
        Vector3 spawnPos = new Vector3(xPos + Random.Range(-30, 30), 2.2f, zPos + Random.Range(-30, 30));

        //Finally spawn this rando object
        Instantiate(spawnObj, spawnPos, transform.rotation);

        //if controlled to stop spawning
        if(stopSpawning)
        {
            CancelInvoke("SpawnObject");
        }
    }
}
