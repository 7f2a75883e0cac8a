using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// A custom handler for Markers
    /// </summary>
    public class MarkerBehaviour : MarkerAbstractBehaviour
    {
    }
}
