/*
 * Coroutine that waits 0.3 seconds and then moves the object to the fixed point (-30, -30, -30).
 */
using System.Collections;
using UnityEngine;

public class RepositionBilboard : MonoBehaviour
{
    public IEnumerator Reposition()
    {
        yield return new WaitForSeconds(0.3f);
        base.transform.position = new Vector3(-30f, -30f, -30f);
    }
}
