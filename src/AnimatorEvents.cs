/*
 * Forwards four parameterless public calls to matching UnityEvents assigned in the inspector, so
 * animation events or other callers can trigger hooks for the start and end of opening and
 * closing.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimatorEvents : MonoBehaviour
{ 
    [SerializeField] UnityEvent m_OnStartOpen;
    [SerializeField] UnityEvent m_OnEndOpen;
    [SerializeField] UnityEvent m_OnStartClose;
    [SerializeField] UnityEvent m_OnEndClose;

    public void PanelStartOpenEvent()
    {
        m_OnStartOpen.Invoke();
    }

    public void PanelEndOpenEvent()
    {
        m_OnEndOpen.Invoke();
    }

    public void PanelStartCloseEvent()
    {
        m_OnStartClose.Invoke();
    }

    public void PanelEndCloseEvent()
    {
        m_OnEndClose.Invoke();
    }
}
