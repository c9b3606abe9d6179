/*
 * Drives a boost tutorial. It waits for a boost item whose boost is ready, then runs the base
 * launch, turns on the UI blocker and shows every child of TutorBody. Click uses the boost and
 * advances a step.
 */
using System.Collections;
using UnityEngine;
using TimeManagerEngine;
 

public class Tutorial9 : TutorialImplementation 
{
	private bool cachedWorkerEventAssociated = false;
	private UIBoostItem Move;
	private House cachedHouse = null;
	private Worker cachedWorker = null;
	private Farm  cachedFarm = null;

	public bool _farmProdactionCompleted = false;
	private int returnedToHomeCount = 0;

	public Transform TutorBody;

	private IEnumerator Start() {
		
		while (Move == null)
		{
			yield return null;
			Move = FindObjectOfType<UIBoostItem>();
		}

		while (Move.boost.isReadyToUse == false){
			yield return null;
		}
		// Calls the base version explicitly because the override below only hides the tutorial.
		base.Launch();
		GameGUIManager.I.UIBlockerSetActive (true);
		for (int i = 0; i < TutorBody.childCount; i++) 
			TutorBody.GetChild(i).gameObject.SetActive(true);
	}

	private void Click(){
		Move.OnClick ();
		Next ();
	}

	/// <summary>
	/// Turns the UI blocker off and hides every child of TutorBody.
	/// </summary>
	public override void Launch()
	{
		GameGUIManager.I.UIBlockerSetActive (false);
			for (int i = 0; i < TutorBody.childCount; i++) 
				TutorBody.GetChild(i).gameObject.SetActive(false);
	}

}
