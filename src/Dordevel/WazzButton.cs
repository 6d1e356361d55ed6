using UnityEngine;

namespace Dordevel
{
    /// <summary>
    /// A button sent by the ad SDK: its text and its image.
    /// </summary>
    public class WazzButton
    {
        public string Text;
        public Texture2D Texture;
    }
}
