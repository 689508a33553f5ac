/*
 * A MonoBehaviour whose Start and Update have no statements.
 */
using UnityEngine;

public class Test : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
        
    }

}
