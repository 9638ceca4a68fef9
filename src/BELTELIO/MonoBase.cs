using UnityEngine;

namespace BELTELIO
{
    /// <summary>
    /// Mono基类/
    /// </summary>
    public class MonoBase : MonoBehaviour
    {
    }
}
