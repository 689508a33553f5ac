/*
 * Destroys its own object one second after Start, so the effect lasts just that long.
 */
using UnityEngine;
using System.Collections;

public class ReachTargetEffectCtrl : MonoBehaviour
{
    public GameObject init;

    void Start()
    {
        StartCoroutine(Emit());
    }

    IEnumerator Emit()
    {
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);
    }

}
