// Stand-in for the Vuforia library: the abstract behaviours the scripts build on, the trackable
// that reports the camera's status changes to its handlers, and the component factory.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
	// The AR camera's behaviour; Vuforia counts as enabled while one is awake.
	public abstract class VuforiaAbstractBehaviour : MonoBehaviour
	{
		internal static VuforiaAbstractBehaviour awake;

		void Awake() { awake = this; }
	}

	public static class VuforiaRuntimeUtilities
	{
		public static bool IsVuforiaEnabled() { return VuforiaAbstractBehaviour.awake; }
	}

	public interface ITrackableEventHandler
	{
		void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
	}

	public abstract class TrackableBehaviour : MonoBehaviour
	{
		public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

		readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
		Status status;

		public string TrackableName { get { return name; } }

		public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { handlers.Add(handler); }

		// The camera reports a new status; each handler hears the previous and the new one.
		public void ReportStatus(Status newStatus)
		{
			Status previous = status;
			status = newStatus;
			foreach (var handler in handlers.ToArray())
				handler.OnTrackableStateChanged(previous, newStatus);
		}
	}

	public abstract class BackgroundPlaneAbstractBehaviour : MonoBehaviour { }
	public abstract class CloudRecoAbstractBehaviour : MonoBehaviour { }
	public abstract class HideExcessAreaAbstractBehaviour : MonoBehaviour { }
	public abstract class KeepAliveAbstractBehaviour : MonoBehaviour { }
	public abstract class ReconstructionAbstractBehaviour : MonoBehaviour { }
	public abstract class ReconstructionFromTargetAbstractBehaviour : MonoBehaviour { }
	public abstract class SmartTerrainTrackerAbstractBehaviour : MonoBehaviour { }

	public abstract class MaskOutAbstractBehaviour : MonoBehaviour
	{
		public Material maskMaterial;
	}

	public abstract class CylinderTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class ImageTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class MarkerAbstractBehaviour : TrackableBehaviour { }
	public abstract class MultiTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class ObjectTargetAbstractBehaviour : TrackableBehaviour { }
	public abstract class PropAbstractBehaviour : TrackableBehaviour { }

	[AttributeUsage(AttributeTargets.Method)]
	public class FactorySetter : Attribute { }

	public interface IBehaviourComponentFactory
	{
		ImageTargetAbstractBehaviour AddImageTargetBehaviour(GameObject gameObject);
	}

	public static class BehaviourComponentFactory
	{
		public static IBehaviourComponentFactory Instance;
	}
}
