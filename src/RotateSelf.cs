using UnityEngine;

public class RotateSelf : MonoBehaviour
{

    public float speed = 2f;
    public RotateSelf()
    { }









    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.forward * speed);
    }
 
}
