/*
 * Drives a tutorial around the house's first worker, found once a house exists. An item click
 * forwards the click, subscribes once to the worker's return-home event and hides the step. Each
 * return unsubscribes and advances one step.
 */
using System.Collections;
using UnityEngine;
using TimeManagerEngine;
 

public class Tutorial2 : TutorialImplementation 
{
	private bool cachedWorkerEventAssociated = false;
	private House cachedHouse = null;
	private Worker cachedWorker = null;

	private int returnedToHomeCount = 0;

	private IEnumerator Start()
	{
		cachedHouse = null;
		while (cachedHouse == null)
		{
			yield return null;
			cachedHouse = FindObjectOfType<House>();
		}

		cachedWorker = cachedHouse.workers[0] as Worker;
	}

	/// <summary>
	/// The Next button hides the current step before moving to the following one.
	/// </summary>
	private void OnNextBtnClicked()
	{
		HideCurrent();
		Next();
	}

	private void OnItem_Clicked(tk2dUIItem item)
	{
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
		returnedToHomeCount++;
		cachedWorkerEventAssociated = false;
		cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;
        Next();
	}
}
