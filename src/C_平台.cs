/*
 * Base for platforms; _权重 is their weight when a platform is picked at random.
 */
using UnityEngine;

public class C_平台 : MonoBehaviour
{
    public float _权重 = 100.0f;
}
