/*
 * Graphic whose OnPopulateMesh only clears the buffer, so it draws no geometry.
 */
using UnityEngine.Sprites;

namespace UnityEngine.UI
{
    public class UIEmptyGraphic : MaskableGraphic
    {
        protected UIEmptyGraphic()
        {
            useLegacyMeshGeneration = false;
        }

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            toFill.Clear();
        }
    }
}
