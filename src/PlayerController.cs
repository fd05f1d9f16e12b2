using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves the player by force, tracks health, handles pause and quit, and ends the round at zero
/// health.
/// </summary>
public class PlayerController : MonoBehaviour
{
    //texts to ref to
    public Text HealthText;

    //inspector adjustable movement force
    public float speed;

    //init private rigidbody and vars
    private Rigidbody rb;
    private int HealthValue;
    private Vector3 movement;

    // Start is called before the first frame update
    void Start()
    {
        //call getcomponent from rb to trigger reference
        rb = GetComponent<Rigidbody>();

        //set the healthValue
        HealthValue = 100;

        //run texts
        SetHealthText();

    }

    // Update is called once per physics calculation
    void FixedUpdate()
    {
        //init get atomic values from axis components
        float moveHorizontal = Input.GetAxis("Horizontal");
        float moveVertical = Input.GetAxis("Vertical");

        //set vector3 movement based on atomic axis movements
        movement = new Vector3(moveHorizontal, 0, moveVertical);

        // Left shift doubles the applied force, for example speed 10 gives 20.
        if(Input.GetKey(KeyCode.LeftShift))
        {
            float sprintSpeed = speed * 2.0f;
            // Force is in world axes, so a rolling body keeps the direction of input.
            rb.AddForce(movement * sprintSpeed);
        }
        else{
            rb.AddForce(movement * speed);
        }

        
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Only exact 0 or 1 toggle; any other time scale leaves Escape doing nothing.
            if(Time.timeScale == 0)
            {
                Debug.Log("unpause");
                Time.timeScale = 1;
            }
            else if(Time.timeScale == 1)
            {
                Debug.Log("pause");
                Time.timeScale = 0;
            }
        }

        if(Input.GetKey(KeyCode.RightShift))
        {
            Application.Quit();
        }
        
    }

    void OnTriggerEnter(Collider other)
    {
        //if enemy is hit, remove HP
        if(other.gameObject.CompareTag("Enemy"))
        {
            other.gameObject.SetActive(false);
            HealthValue = HealthValue - 5;
            SetHealthText();
        }

        //if largeEnemy is hit, remove larger HP
        if(other.gameObject.CompareTag("EnemyLarge"))
        {
            other.gameObject.SetActive(false);
            HealthValue = HealthValue - 10;
            SetHealthText();
        }

        // Checked after every trigger, so health at or below zero restarts however far it fell.
        if(HealthValue <= 0)
            {
                FindObjectOfType<NumberController>().EndGame();
            }
    }

    void SetHealthText()
    {
        //set HP text
        HealthText.text = HealthValue.ToString();
    }

    /// <summary>
    /// Returns the last input vector read in FixedUpdate, with x and z each in -1 to 1.
    /// </summary>
    public Vector3 GetPlayerMovement()
    {
        //return the current movement value
        return movement;
    }

}
