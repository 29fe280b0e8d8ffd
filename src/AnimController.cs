/*
 * Destroys the object in personaje 1.5 seconds after this component starts, using a delayed
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimController : MonoBehaviour
{
    public GameObject personaje;

    void Start()
    {
        StartCoroutine(Despawn());    
    }

    IEnumerator Despawn()
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(personaje);
    }
}
