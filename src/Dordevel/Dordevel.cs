using UnityEngine;

namespace Dordevel
{
    /// <summary>
    /// The component that DordevelAds requires on its GameObject.
    /// </summary>
    public class Dordevel : MonoBehaviour
    {
    }
}
