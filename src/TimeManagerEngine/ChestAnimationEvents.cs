/*
 * Forwards a DeadEvent call to its assigned chest's OnDead.
 */
namespace TimeManagerEngine
{
	public class ChestAnimationEvents : UnityEngine.MonoBehaviour
	{
		[UnityEngine.SerializeField]
		private Chest m_Target;

		private void DeadEvent()
		{
			m_Target.OnDead();
		}
	}
}
