/*
 * Chooses one of two title objects, plus fixed world positions for the menu panel and extras
 * button, based on the main camera's aspect ratio. A static Instance lets other code call ChangeBG
 * again, and it is cleared on destroy.
 */
using UnityEngine;

public class MenuBGController : MonoBehaviour
{
    public GameObject Title34;
    public GameObject Title169;
    public Transform MenuPanel;
    public Transform ExtrasBtn;


    public static MenuBGController Instance;

    private void Awake()
    {
        Instance = this;
    }


    // Use this for initialization
    void Start ()
    {
        ChangeBG();
    }

    public void ChangeBG()
    {

        // An aspect below 1.5 (3:2) counts as the narrow layout. For example, 1024x768 gives 1.33
        // and uses Title34, while 1920x1080 gives 1.78 and uses Title169.
        if (Camera.main.aspect < 1.5f)
        {

            Title34.SetActive(true);
            Title169.SetActive(false);
            MenuPanel.position = new Vector3(670, 143, MenuPanel.position.z);
            MenuPanel.localScale = new Vector3(1f, 1f, 1f);
            ExtrasBtn.position = new Vector3(470, -150, ExtrasBtn.position.z);
        }
        else
        {
            Title34.SetActive(false);
            Title169.SetActive(true);
            MenuPanel.position = new Vector3(940, 190, MenuPanel.position.z);
            MenuPanel.localScale = new Vector3(1.1f, 1.1f, 1f);
            ExtrasBtn.position = new Vector3(735, -120, ExtrasBtn.position.z);
        }

    }

    void OnDestroy()
    {
        Instance = null;
    }
}
