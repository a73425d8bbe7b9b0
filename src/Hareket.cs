using UnityEngine;
public class Hareket : MonoBehaviour
{
    public float hiz = 5f; // Hareket hızı

    private Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
       
            // Scaled by deltaTime, so speed is hiz units per second regardless of frame rate, and
            // slows with timeScale.
            float deltaX = Input.GetAxis("Horizontal") * Time.deltaTime * hiz;
            transform.Translate(new Vector3(deltaX, 0f, 0f));

        

    }
}
