using UnityEngine;

public class RotateBall : MonoBehaviour
{
    public float rotateSpeed = 180f;
    float angle;
    Rigidbody rb;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    void Update()
    {
        angle += rotateSpeed * Time.deltaTime;
        transform.rotation = Quaternion.Euler(angle, 0f, 0f);
    }

    // The fire model drops with the ball once it leaves the road.
    public void ActivateGravity()
    {
        rb.useGravity = true;
    }
}
