/*
 * Drives a tutorial that waits until a house and a farm exist, takes the house's first worker and
 * watches the farm in a coroutine. An item click forwards the click, subscribes once to the
 * worker's return-home event and hides the step. Each return advances the tutorial, but the second
 * return also needs the farm to have finished producing, so whichever of the two happens last
 * calls Next.
 */
using System.Collections;
using UnityEngine;
using TimeManagerEngine;
 

public class Tutorial1 : TutorialImplementation 
{
	private bool cachedWorkerEventAssociated = false;
	private House cachedHouse = null;
	private Worker cachedWorker = null;
	private Farm  cachedFarm = null;

	public bool _farmProdactionCompleted = false;
	private int returnedToHomeCount = 0;

	private IEnumerator Start()
	{
		cachedHouse = null;
		while (cachedHouse == null)
		{
			yield return null;
			cachedHouse = FindObjectOfType<House>();
		}

		while (cachedFarm == null) {
			yield return null;
			cachedFarm = FindObjectOfType<Farm> ();
		}

		// Needs the house to hold at least one worker by now.
		cachedWorker = cachedHouse.workers[0] as Worker;

		StartCoroutine(WaitForFarmProdactionComplate());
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
		// The subscription is dropped on every return, so the next item click subscribes again.
		cachedWorkerEventAssociated = false;
		cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;
        if (returnedToHomeCount == 2 && ! _farmProdactionCompleted)
        {
            return;
        }
		Next();
	}

	private IEnumerator WaitForFarmProdactionComplate()
	{
		while (! cachedFarm.productionCompleted)
		{
			yield return null;	
		}

		_farmProdactionCompleted = true;

		if (returnedToHomeCount == 2)
		{
			Next();
		}
	}
}
