/*
 * Shows or hides every Renderer and Collider under this GameObject as the tracking status of the
 * TrackableBehaviour on the same object changes. Start registers this handler with that behaviour.
 * OnTrackableStateChanged then sends DETECTED, TRACKED and EXTENDED_TRACKED to OnTrackingFound,
 * and every other status to OnTrackingLost. Both paths also set Time.timeScale to 1.
 */
using UnityEngine;
namespace Vuforia
{
    /// <summary>
    /// A custom handler that implements the ITrackableEventHandler interface.
    /// </summary>
    public class DefaultTrackableEventHandler : MonoBehaviour,
                                                ITrackableEventHandler
    {
        #region PRIVATE_MEMBER_VARIABLES

        private TrackableBehaviour mTrackableBehaviour;

        #endregion // PRIVATE_MEMBER_VARIABLES



        #region UNTIY_MONOBEHAVIOUR_METHODS

        void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            // If no TrackableBehaviour is on this GameObject, nothing is registered and no status
            // callbacks arrive.
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }
        }

        #endregion // UNTIY_MONOBEHAVIOUR_METHODS



        #region PUBLIC_METHODS

        /// <summary>
        /// Implementation of the ITrackableEventHandler function called when the
        /// tracking state changes.
        /// </summary>
        public void OnTrackableStateChanged(
                                        TrackableBehaviour.Status previousStatus,
                                        TrackableBehaviour.Status newStatus)
        {
           
           
			
			    if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED ||
                newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
            {
                OnTrackingFound();
            }
            else
            {
              
                // Every status outside the three tracked ones lands here, including NOT_FOUND and
                // UNKNOWN.
                OnTrackingLost();
            }
        }

        #endregion // PUBLIC_METHODS



        #region PRIVATE_METHODS


        private void OnTrackingFound()
        {
			// Passing true includes components on inactive children.
			Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
			Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
			
		
			// Enable rendering:
			foreach (Renderer component in rendererComponents)
				component.enabled = true;
			
			// Enable colliders:
			foreach (Collider component in colliderComponents){
				component.enabled = true;
				// Runs once per collider, so time scale is reset only if at least one collider
				// exists.
				Time.timeScale = 1;
			}
			// mTrackableBehaviour is set here, because this method is only reached through the
			// callback registered in Start.
			Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");
        }


        private void OnTrackingLost()
        {
		
			Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
			Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
			
		
			// Disable rendering:
			foreach (Renderer component in rendererComponents)
			{
				component.enabled = false;
				// Inside the renderer loop, so it runs only when at least one renderer exists.
				Time.timeScale = 1;
			}
			// Disable colliders:
			foreach (Collider component in colliderComponents)
				component.enabled = false;
			
		
			Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
        }

        #endregion // PRIVATE_METHODS
    }
}
