/*
 * Removes its object four seconds after it starts, with Start run as a coroutine.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class selfDestruct : MonoBehaviour
{

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(4);
        Destroy(gameObject);
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
