using UnityEngine;

public class MovePlatform : MonoBehaviour
{
    public float moveSpeed;
    public float maxMoveSpeed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKey(KeyCode.A))
        {
            // A is checked first, so holding both keys moves the platform left.
            moveSpeed = -maxMoveSpeed;
        }
        else if (Input.GetKey(KeyCode.D))
        {
            moveSpeed = maxMoveSpeed;
        }
        else
        {
            // The speed is overwritten every frame, so any value set in the inspector has no
            // effect.
            moveSpeed = 0;
        }
        
        // Scaling by deltaTime keeps the speed the same at any frame rate.
        transform.position += new Vector3(moveSpeed * Time.deltaTime, 0, 0);
    }

    private void FixedUpdate()
    {

    }
}
