/*
 * Each frame Space is held, replaces this object with the remains prefab, placed at its position
 * and rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class destructionController : MonoBehaviour
{

    public GameObject remains;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.GetKey(KeyCode.Space))
        {
            Instantiate(remains, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
