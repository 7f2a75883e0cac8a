using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// An empty subclass that adds nothing to its abstract base.
    /// </summary>
    public class SmartTerrainTrackerBehaviour : SmartTerrainTrackerAbstractBehaviour
    {
	}
}
