using UnityEngine;

using Vuforia;

namespace Vuforia
{
    /// <summary>
    /// Makes Unity add a VuforiaBehaviour to the object when this component is added.
    /// </summary>
    [RequireComponent(typeof(VuforiaBehaviour))]
    public class KeepAliveBehaviour : KeepAliveAbstractBehaviour
    {
	}
}
