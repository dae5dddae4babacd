/*
 * Keeps a 2D ball bouncing by raising its vertical speed to at least 30 after each collision.
 */
using UnityEngine;

public class Palla : MonoBehaviour
{
    public Rigidbody2D rb;

    void Start()
    {
        
    }

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // A vertical speed of exactly zero becomes +30.
        if (Mathf.Abs(rb.velocity.y) < 30)
            rb.velocity = new Vector2(rb.velocity.x,
                rb.velocity.y < 0 ? -30 : 30);
    }
}
