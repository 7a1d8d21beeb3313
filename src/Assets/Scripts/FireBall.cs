using UnityEngine;

public class FireBall : MonoBehaviour
{
    public float LifeSpan;
    float timer;
    // Start is called before the first frame update
    public float force = 100.0f;
    public float force_y = 20;
    void Start()
    {
        // Lifetime in seconds; zero or less destroys it on the first update.
        timer = LifeSpan;
        // Forces are applied once at spawn: forward plus a downward push.
        GetComponent<Rigidbody>().AddForce(transform.forward * force);
        GetComponent<Rigidbody>().AddForce(Vector3.down * force_y);
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;

        if (timer<0)
        {
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter(Collision Col)
    {
        if (Col.gameObject.tag == "Player")
        {
            Destroy(gameObject);
        }
    }
}
