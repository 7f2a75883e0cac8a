/*
 * An empty subclass that adds nothing to its abstract base.
 */
using UnityEngine;

namespace Vuforia
{
    public class MultiTargetBehaviour : MultiTargetAbstractBehaviour
    {
	}
}
