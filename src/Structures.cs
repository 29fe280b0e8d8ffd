/*
 * A structure piece that destroys itself three seconds after being hit faster than one unit per
 * second or by a Player collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Structures : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.relativeVelocity.magnitude > 1f || collision.collider.tag == "Player")
        {
            StartCoroutine(Structure_Destruction());
        }
    }

    IEnumerator Structure_Destruction()
    {
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }
}
