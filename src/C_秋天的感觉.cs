/*
 * An empty MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

public class C_秋天的感觉 : MonoBehaviour
{
}
