/*
 * Shows one comic page's captions in order by firing Show and Hide triggers on its Animators.
 * GoToNextDescription advances the index. After the last caption it asks ComicsManager for the
 * next page, which hides this page's last caption, and one second later it deactivates this page.
 */
using UnityEngine;
using System.Collections;

public class ComicsList : MonoBehaviour
{
    public Animator[] DescriptionText;

    private int _currentDescription;

    private string ShowTrigger = "Show";
    private string HideTrigger = "Hide";

    public void GoToNextDescription()
    {
        // Example with two captions: the first call hides caption 0 and shows caption 1; the
        // second call moves the index to 2 and hands over to ComicsManager.
        _currentDescription++;

        if (_currentDescription < DescriptionText.Length)
        {
            HidePrevDescription();
            ShowNextDescription();
        }
        else
        {
            ComicsManager.Instance.GoToNextList();
            StartCoroutine(CloseList());
        }
    }

    public void HidePrevDescription()
    {
        DescriptionText[_currentDescription - 1].SetTrigger(HideTrigger);
    }

    public void ShowNextDescription()
    {
        DescriptionText[_currentDescription].SetTrigger(ShowTrigger);
    }

    private IEnumerator CloseList()
    {
        yield return new WaitForSeconds(1f);

        gameObject.SetActive(false);
    }
}
