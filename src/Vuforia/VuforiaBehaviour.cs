using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// The AR camera's concrete behaviour; everything is inherited from the abstract base.
    /// </summary>
    public class VuforiaBehaviour : VuforiaAbstractBehaviour
    {
	}
}
