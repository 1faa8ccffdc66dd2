/*
 * Shows a button that spawns one prefab copy, then a prompt while that copy exists.
 */
using System;
using UnityEngine;

[Serializable]
public class cubeController : MonoBehaviour
{
    public GameObject cubeCurrent;
    public GameObject cubePrefab;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        // Unity reports destroyed objects as null, so the button returns once the copy is
        // destroyed.
        if (cubeCurrent == null)
        {
            if (GUI.Button(new Rect(10, 10, 170, 50), "New Object"))
                cubeCurrent = GameObject.Instantiate(cubePrefab);
        }
        else
            GUI.Box(new Rect(10, 10, 170, 50), "Press Space!");
    }

    public virtual void Main()
    {
    }
}
