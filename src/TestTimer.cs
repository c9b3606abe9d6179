/*
 * Shows elapsed seconds in a Text once StartTimer has been called, and nothing stops it.
 */
using UnityEngine.UI;

using UnityEngine;
using braneLio;
using TimeManagerEngine;

public class TestTimer : MonoBehaviour 
{
	public Text	TimerCountText;
	private float		_timeCount;
	bool				work = false;
	
	// Use this for initialization
	void Start () 
	{		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(work)
		{
			_timeCount += Time.deltaTime; 
			// The cast truncates, so 2.9 seconds shows as 2.
			TimerCountText.text = ((int)_timeCount).ToString();
		}
	}

	public void StartTimer()
	{
		work = true;
	}
}
