/*
 * Enemy that dies when hit faster than its health value or by a Player-tagged object, leaving a
 * death effect, playing a sound and revealing a star. EnemiesAlive and counter are statics shared
 * by every enemy, and UI_Controller resets them on each level load.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float health = 3;
    public GameObject deathEffect;

    public Renderer star;
    public Renderer star_1;
    public Renderer star_2;

    public static int EnemiesAlive = 3;
    public static int counter = 3;

    private void Start()
    {
        star.enabled = false;
        star_1.enabled = false;
        star_2.enabled = false;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.relativeVelocity.magnitude > health || collision.gameObject.tag == "Player")
        {
            Die();
        }
    }

    void Die()
    {
        Instantiate(deathEffect, transform.position, Quaternion.identity);
        EnemiesAlive --;

        if (EnemiesAlive <= 0)
        {
            star_2.enabled = true;

            // Raising counter stops the last ball's decrement from reaching 0, so outOfBalls is not
            // set.
            counter ++;
        }
        // Starting from 3, the first death shows star, the second shows star_1 and the last shows
        // star_2.
        if (EnemiesAlive == 2)
        {
            star.enabled = true;
        }
        if (EnemiesAlive == 1)
        {
            star_1.enabled = true;
        }

        FindObjectOfType<AudioManager>().Play("EnemyDeath");

        Destroy(gameObject);
    }
}
