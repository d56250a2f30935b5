/*
 * A graphic that builds an empty mesh, so it draws nothing but can still act as a raycast target.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PrireLor.UI
{
    public class Empty4Raycast : MaskableGraphic
    {
        protected Empty4Raycast()
        {
            useLegacyMeshGeneration = false;
        }
        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            toFill.Clear();
        }
    }
}
