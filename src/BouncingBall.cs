/*
 * Keeps a 2D body moving by applying a random-direction impulse at start, and again whenever both
 * velocity components fall below 0.2.
 */
using UnityEngine;

public class BouncingBall : MonoBehaviour
{
    Rigidbody2D rb;
    Vector2 direction;
    public float startSpeed;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        AddRandomForce();
    }

    // Update is called once per frame
    void Update()
    {
        if (Mathf.Abs(rb.velocity.x) < 0.2f)
        {
            if (Mathf.Abs(rb.velocity.y) < 0.2f)
            {
                AddRandomForce();
            }
        }
    }

    void AddRandomForce()
    {
        float angle = 0;
        // Redraws until the angle is nonzero. The impulse has magnitude startSpeed / 2, e.g. 3 for
        // a startSpeed of 6.
        while (angle == 0)
        {
            angle = Random.Range(0, Mathf.PI * 2);
        }
        direction = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
        direction.Normalize();
        direction = direction * startSpeed / 2;

        rb.AddForce(direction, ForceMode2D.Impulse);
    }


}
