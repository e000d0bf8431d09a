/*
 * An empty MonoBehaviour that can be attached to a GameObject but adds no behavior.
 */
using UnityEngine;

public class NativeBridge   : MonoBehaviour
{
}
