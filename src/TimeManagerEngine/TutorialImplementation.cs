/*
 * Runs a level tutorial as a sequence of child objects, showing one at a time. Awake hides the
 * children and records them in order. Launch starts from -1 so the first Next shows child 0, and
 * each later Next zooms the camera out before advancing. While a step shows, the UI blocker is on
 * and any held TimerPanel is paused; disabling the tutorial hides the step and lets the timer run.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using braneLio;

namespace TimeManagerEngine
{
	public class TutorialImplementation : MonoBehaviour
	{
		protected 		int 				curTutorialIndex;
		private 		List<GameObject> 	tutorials;

		private 		PinchToZoomCamera2DTK 	pinchCamera;
		private			TimerPanel				m_TimerPanel;

	    protected virtual void Awake()
	    {
			pinchCamera = FindObjectOfType<PinchToZoomCamera2DTK>();
			tutorials	= new List<GameObject>();
			FindTimerPanel();

			// set all disabled -> add to stack
			foreach (Transform tut in transform)
			{
				tut.gameObject.SetActive(false);
				tutorials.Add(tut.gameObject);
			}
		}

		void FindTimerPanel()
		{
			m_TimerPanel = FindObjectOfType<TimerPanel>();

		}

		protected virtual void OnDisable()
		{
			HideCurrent();
		}


		public virtual void Launch()
		{
			// at start its one step before actual tutorial
			curTutorialIndex = -1;

			Next();
			print("base launch");
		}

		protected void HideCurrent()
		{
			// The -1 check covers the moment before the first step, and the upper bound covers the
			// moment after the last.
			if (curTutorialIndex != -1 && curTutorialIndex < tutorials.Count)
			{
				tutorials[curTutorialIndex].SetActive(false);
			}

			if(m_TimerPanel)
				m_TimerPanel.PauseTimer= false;
		}

		protected void Next()
		{
			if (pinchCamera != null  && curTutorialIndex != -1)
			{
				// Advancing happens inside FullZoomOut's callback rather than at once.
				pinchCamera.FullZoomOut(0.27f, () =>
				{
					NextStep();
				});
			}
			else
			{
				NextStep();
			}
		}

		private void NextStep()
		{
			HideCurrent();

			curTutorialIndex++;

			// Past the last child, or while this object is inactive, no step is shown and the UI
			// blocker is released.
			if(gameObject.activeSelf && tutorials.Count > curTutorialIndex)
			{
				wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(true);

				tutorials[curTutorialIndex].SetActive(true);

				if(m_TimerPanel)
					m_TimerPanel.PauseTimer= true;
			}
			else
			{
				wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);
			}
		}



		protected void ObjButton_Clicked(tk2dUIItem button)
		{
			// The button is deactivated first so the raycast below cannot hit it. Each tk2dUIItem
			// under the pointer then gets one simulated click, counted once per GameObject.
			button.gameObject.SetActive(false);
		
			//find all objects in ray point
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			List<GameObject> clickedAllowedObjects = new List<GameObject>();
			
			//click each allowed object's button once
			foreach (RaycastHit hit in Physics.RaycastAll(ray))
			{
				tk2dUIItem comp = hit.transform.GetComponent<tk2dUIItem>();
				if (comp != null && !clickedAllowedObjects.Contains(comp.gameObject))
				{
					comp.SimulateClick();
					clickedAllowedObjects.Add(comp.gameObject);
				}
			}
		}
	}
}
