using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// Puts this project's concrete behaviours on the GameObjects Vuforia hands it.
    /// </summary>
    public class VuforiaBehaviourComponentFactory : IBehaviourComponentFactory
    {
        public ImageTargetAbstractBehaviour AddImageTargetBehaviour(GameObject gameObject)
        {
            return gameObject.AddComponent<ImageTargetBehaviour>();
        }
    }
}
