/*
 * Slingshot ball that follows the mouse while held, kept within a circle around the hook body, and
 * flies once the spring joint is disabled after release. Two seconds later it activates nextBall
 * and lowers Enemy.counter. Its renderer stays hidden for the first 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ball : MonoBehaviour
{
    public float releaseTime = .15f; // Time to fly 
    public float maxDragDistance = 1.5f; // Max drag distance

    public Rigidbody2D rb; 
    public Rigidbody2D hook;

    public GameObject nextBall;

    public Renderer bola;

    bool isPressed = false;

    /// <summary>
    /// Static, so all balls share it, and UI_Controller.Game reads and clears it.
    /// </summary>
    public static bool outOfBalls;

    private void Start()
    {
        bola.enabled = false;

        StartCoroutine(Spawn());
    }

    void Update()
    {
        // Drag
        if (isPressed == true)
        {
            Vector2 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Beyond maxDragDistance the ball sits on the circle toward the cursor: with the
            // default 1.5, a cursor 3 units right of the hook puts the ball 1.5 units right.
            if (Vector3.Distance(position, hook.position) > maxDragDistance)
            {
                rb.position = hook.position + (position - hook.position).normalized * maxDragDistance;
            }
            
            else
            {
                rb.position = position;
            }

        }
    }

    private void OnMouseDown()
    {
        isPressed = true;
        rb.isKinematic = true;
    }

    private void OnMouseUp()
    {
        isPressed = false;
        rb.isKinematic = false;
        StartCoroutine(Release());
    }

    IEnumerator Release()
    {
        // The spring pulls the ball for releaseTime before the joint is disabled; disabling this
        // component then stops Update from dragging it again.
        yield return new WaitForSeconds(releaseTime);
        GetComponent<SpringJoint2D>().enabled = false;
        this.enabled = false;

        yield return new WaitForSeconds(2f);

        // Every shot lowers Enemy.counter after 2 seconds; when the last ball brings it to 0,
        // outOfBalls tells UI_Controller to show the lose panel.
        if (nextBall != null)
        {
            nextBall.SetActive(true);
            Enemy.counter--;
        }
        else if (nextBall == null)
        {
            Enemy.counter--;

            if(Enemy.counter == 0)
            {
                outOfBalls = true;
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Structure")
        {
            FindObjectOfType<AudioManager>().Play("Choque");
        }
    }

    IEnumerator Spawn()
    {
        yield return new WaitForSeconds(1.5f);
        bola.enabled = true;
    }
}
