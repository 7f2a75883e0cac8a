using UnityEngine;

namespace Vuforia
{
    public class MaskOutBehaviour : MaskOutAbstractBehaviour
    {
        #region MONOBEHAVIOUR_METHODS

        void Start()
        {
            // Check VuforiaRuntimeUtilities that for the case that either
            // the library is not yet initialized; this could happen if the
            // component was not the one that triggered Vuforia to start,
            // it may have occurred _after_ Vuforia was actually initialized;
            // or Vuforia is not enabled at all
            if (VuforiaRuntimeUtilities.IsVuforiaEnabled())
            {
                // Updates the mask material to be applied to the renderer
                // of this GameObject
                Renderer component = GetComponent<Renderer>();
                // This object must have a Renderer; the material array is read only for its slot
                // count.
                var materials = component.materials;
                int materialCount = materials.Length;

                if (materialCount == 1)
                {
                    component.sharedMaterial = maskMaterial;
                } else
                {
                    // Every slot gets maskMaterial, so a renderer with three submeshes ends up
                    // with three references to the mask.
                    var newMaterials = new Material[materialCount];
                    for (int i = 0; i < materialCount; i++)
                    {
                        newMaterials[i] = maskMaterial;
                    }

                    component.sharedMaterials = newMaterials;
                }

            }
        }

        #endregion // MONOBEHAVIOUR_METHODS
    }
}
