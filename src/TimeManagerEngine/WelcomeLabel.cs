/*
 * Shows the selected profile name and follows Player's selection-changed event, unsubscribing on
 * destroy so the event does not update a destroyed label.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class WelcomeLabel : MonoBehaviour
	{
		public tk2dTextMesh label;

		void Awake()
		{
			Player.Instance.event_selectedIdChanged += UpdateLabel;
            UpdateLabel(Player.Instance.SelectedId);
		}

		void OnDestroy()
		{
		    Player.Instance.event_selectedIdChanged -= UpdateLabel;
		}

		void UpdateLabel(string id)
		{
		    label.text = id;
		}
	}
}
