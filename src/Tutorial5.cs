/*
 * Drives an action-queue tutorial. After the first queued action, a coroutine waits for a worker to exist
 * and then freezes game time. The third queued action or any dequeue sets the time scale back to
 * 1. Queue and dequeue clicks are forwarded and advance a step. Item clicks use a one-shot
 * return-home subscription, and each return advances a step.
 */
using TimeManagerEngine;
using UnityEngine;
using System.Collections;

public class Tutorial5 : TutorialImplementation {

	private int _objectCounter = 0;

	private House cachedHouse = null;
	private Worker cachedWorker = null;
	
	private bool cachedWorkerEventAssociated = false;

	private bool m_IsNeedToRunWaiter = true;
	private IEnumerator Start() {
		
		cachedHouse = null;
		while (cachedHouse == null) {
			yield return null;
			cachedHouse = FindObjectOfType<House>();
		}
		
		cachedWorker = cachedHouse.workers[0] as Worker;
	}
	
	public void OnActionQueueButton_Clicked(tk2dUIItem btn) {
		ObjButton_Clicked(btn);

		_objectCounter++;

		// Counts every queue click, so only the third one restores the time scale here.
		if (_objectCounter == 3) {
			AppTimer.I.gameTimeScale = 1;
		}

		Next();

		if(m_IsNeedToRunWaiter)
		{
			m_IsNeedToRunWaiter = false;
			StartCoroutine(Waiter());
		}
	}

	public void OnActionDequeuButton_Clicked(tk2dUIItem btn) {
		ObjButton_Clicked(btn);

		Next();
		AppTimer.I.gameTimeScale = 1;
	}

	private void OnItem_Clicked(tk2dUIItem item) {
		ObjButton_Clicked(item);
		
		if (!cachedWorkerEventAssociated)
		{
			cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;		
			cachedWorkerEventAssociated = true;
		}
		
		HideCurrent();
	}
	
	private void HandleWorkerReturnedHome()
	{		
		cachedWorkerEventAssociated = false;
		cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;
		
		Next();
	}

	private IEnumerator Waiter() {
		while (FindObjectOfType<Worker>() == null) {
			yield return null;
		}
		// WaitForSeconds uses scaled time, so this is 0.1 s of game play before the freeze.
		yield return new WaitForSeconds (0.1f);
		AppTimer.I.gameTimeScale = 0;
	}
}
